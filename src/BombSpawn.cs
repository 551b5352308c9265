/*
 * Places a fixed pool of bombs in 10-unit bands ahead of the snake. StartBombSpawn sets the sprite
 * by celebration mode, creates poolSize copies at the pool position and fills three bands. Update
 * then adds a band whenever the head climbs within 20 units of the current top. Bombs are reused
 * round-robin through bombNo.
 */
using UnityEngine;
using System;
public class BombSpawn : MonoBehaviour
{
    private GameObject[] bombs;
    private int bombNo;
    private bool canBomb;
    public float minSpread;
    public float maxSpread = 10f;
    public int minSpawn;
    public int maxSpawn;
    public int poolSize = 3;
    float[] spawnXPositions = new float[] { -2, -1, 0, 1, 2 };

    public GameObject bombPrefab;
    void Start()
    {

    }
    public void StartBombSpawn()
    {

        if (GameController.celebrationMode == GameController.CELEBRATIONMODE.YES)
        {
            // The sprite is set on the prefab itself before instantiation, so every pooled copy
            // gets it.
            bombPrefab.GetComponent<SpriteRenderer>().sprite = ColorManager.instance.celebratationBomb;
        }
        else
        {
            bombPrefab.GetComponent<SpriteRenderer>().sprite = ColorManager.instance.normalBomb;
        }


        minSpread = GameController.instance.spawnMinY;
        maxSpread = minSpread + 10;

        bombs = new GameObject[poolSize];
        for (int i = 0; i < poolSize; i++)
        {

            bombs[i] = Instantiate(bombPrefab, GameController.instance.poolPosition, Quaternion.identity);
            bombs[i].transform.parent = transform;
            bombs[i].transform.localScale = Vector3.one;
        }
        // Three calls fill [min, min+10], [min+10, min+20] and [min+20, min+30], leaving maxSpread
        // at min+30.
        SetPosition();
        SetPosition();
        SetPosition();
        canBomb = true;
    }
    void Update()
    {
        if (GameController.gameState == GameController.GAMESTATE.GAME)
        {
            if (canBomb)
            {
                // Example: with spawnMinY 0, maxSpread is 30 after start, so the next band is
                // placed once the head's y passes 10.
                if (SnakeMovement.instance.BodyParts[0].localPosition.y > maxSpread - 20)
                {
                    SetPosition();
                }
            }

        }
    }
    void SetPosition()
    {
        // Int Random.Range excludes maxSpawn, so the count runs from minSpawn to maxSpawn - 1.
        int noOfBombs = UnityEngine.Random.Range(minSpawn, maxSpawn);
        for (int i = 0; i < noOfBombs; i++)
        {

            float randX = spawnXPositions[UnityEngine.Random.Range(0, spawnXPositions.Length)];
            // Y is a whole number kept one unit inside the band edges.
            float randY = Mathf.Round(UnityEngine.Random.Range(minSpread + 1, maxSpread - 1));

            // The band's midpoint is avoided by shifting up 2. Example: band 10 to 20 turns a 15
            // into 17.
            if (randY == Mathf.Lerp(minSpread, maxSpread, 0.5f))
            {
                randY = randY + 2;
            }
            Vector3 position = new Vector3(randX, randY, 0);
            bombs[bombNo].GetComponent<SpriteRenderer>().enabled = true;
            bombs[bombNo].GetComponent<Collider2D>().enabled = true;

            bombs[bombNo].transform.localPosition = position;
            bombNo++;
            if (bombNo >= poolSize)
            {
                bombNo = 0;
            }
        }
        maxSpread += 10;
        minSpread += 10;

    }
}
