/*
 * Builds a fixed pool of spinner copies parked at the pool position, then moves them into bands as
 * the snake climbs. StartSpinnerSpawn must run first: it builds the pool, fills three bands and
 * sets canSpin, which Update needs before it places more. Spinners are moved in ring order, so
 * once the pool is used up the oldest one leaves its band.
 */
using UnityEngine;

/// <summary>
/// Places pooled spinners in 10-unit bands ahead of the snake, from score 10 on.
/// </summary>
public class SpinnersSpawn : MonoBehaviour
{
    private float[] spawnXPositions = new float[5] { -2f, -1f, 0f, 1f, 2f };
    bool canSpin = false;

    public GameObject spinnerPrefab;

    GameObject[] spinners;
    public int poolSize = 3;

    public float maxSpread = 10;
    public float minSpread;

    public int minSpawn;
    public int maxSpawn;

    int spinnerNo = 0;

    /// <summary>
    /// Sent by GameController.IncreaseScore at score 10.
    /// </summary>
    void StartSpinnerSpawn()
    {
        minSpread = GameController.instance.spawnMinY;
        // With spawnMinY 10, the first band runs from 10 to 20.
        maxSpread = minSpread + 10;

        spinners = new GameObject[poolSize];
        for (int i = 0; i < poolSize; i++)
        {
            spinners[i] = Instantiate(spinnerPrefab, GameController.instance.poolPosition, Quaternion.identity);
            spinners[i].transform.parent = transform;
            spinners[i].transform.localScale = Vector3.one;
        }
        // Three calls fill the bands 10–20, 20–30 and 30–40, which leaves maxSpread at 40.
        SetPosition();
        SetPosition();
        SetPosition();
        canSpin = true;
    }

    void Update()
    {
        if (GameController.gameState == GameController.GAMESTATE.GAME && canSpin)
        {
            // With maxSpread at 40, a new band 40–50 is filled once the head passes y 20.
            if (SnakeMovement.instance.BodyParts[0].localPosition.y > maxSpread - 20)
            {
                SetPosition();
            }
        }
    }

    void SetPosition()
    {
        // The integer Random.Range excludes its maximum, so minSpawn 1 and maxSpawn 3 give 1 or 2
        // spinners.
        int spinnerCount = Random.Range(minSpawn, maxSpawn);
        for (int i = 0; i < spinnerCount; i++)
        {
            float xPos = spawnXPositions[Random.Range(0, spawnXPositions.Length)];
            // Rounding keeps y whole and at least 1 inside the band, for example 11 to 19 in band
            // 10–20.
            float yPos = Mathf.Round(Random.Range(minSpread + 1, maxSpread - 1));
            spinners[spinnerNo].transform.localPosition = new Vector3(xPos, yPos, 0);
            spinnerNo++;
            if (spinnerNo >= poolSize) spinnerNo = 0;
        }
        minSpread += 10;
        maxSpread += 10;
    }
}
