/*
 * Places three pooled rocket boosters in 10-unit bands ahead of the snake, using the same band
 * logic as the bomb spawner with wider lane positions. StartSpawn must run first to build the pool
 * and fill three bands.
 */
using UnityEngine;
using System;
public class BoosterSpawn : MonoBehaviour
{

    private GameObject[] boosters;
    private int boosterNo;
    bool canSpawn;
    private float minSpread;
    private float maxSpread;
    private bool canBoost;
    int poolSize = 3;
    float[] spawnXPositions = new float[] { -2.2F, -1.09F, 0, 1.09F, 2.2F };
    int minSpawn = -5;
    /// <summary>
    /// Random.Range(-5, 2) yields -5 to 1. A negative or zero count runs no iterations, so a band
    /// gets one booster only when the result is 1.
    /// </summary>
    int maxSpawn = 2;

    /// <summary>
    /// Prefab copied into the booster pool.
    /// </summary>
    public GameObject bombPrefab;
    public void StartSpawn()
    {

        minSpread = GameController.instance.spawnMinY;
        maxSpread = minSpread + 10;
        boosters = new GameObject[poolSize];
        for (int i = 0; i < poolSize; i++)
        {
            boosters[i] = Instantiate(bombPrefab, GameController.instance.poolPosition, Quaternion.identity);
            boosters[i].transform.parent = transform;
            boosters[i].transform.localScale = Vector3.one;
        }
        SetPosition();
        SetPosition();
        SetPosition();
        canBoost = true;
    }
    void Update()
    {
        if (GameController.gameState == GameController.GAMESTATE.GAME)
        {
            if (SnakeMovement.instance.BodyParts[0].localPosition.y > maxSpread - 20)
            {
                // During rocket mode no band is placed and maxSpread stays put, so placement
                // resumes from the same band afterward.
                if (canBoost && !SnakeMovement.instance.rocketMode)
                {
                    SetPosition();
                }

            }
        }
    }
    void SetPosition()
    {
        int noOfBoosters = UnityEngine.Random.Range(minSpawn, maxSpawn);
        for (int i = 0; i < noOfBoosters; i++)
        {

            float randX = spawnXPositions[UnityEngine.Random.Range(0, spawnXPositions.Length)];
            float randY = Mathf.Round(UnityEngine.Random.Range(minSpread + 1, maxSpread - 1));

            // Midpoint avoidance. Example: band 20 to 30 turns 25 into 27.
            if (randY == Mathf.Lerp(minSpread, maxSpread, 0.5f))
            {
                randY = randY + 2;
            }
            Vector3 position = new Vector3(randX, randY, 0);
            boosters[boosterNo].GetComponent<SpriteRenderer>().enabled = true;
            boosters[boosterNo].GetComponent<Collider2D>().enabled = true;

            boosters[boosterNo].transform.localPosition = position;
            // Round-robin: the fourth placement reuses the first booster.
            boosterNo++;
            if (boosterNo >= poolSize)
            {
                boosterNo = 0;
            }
        }
        maxSpread += 10;
        minSpread += 10;

    }
}
