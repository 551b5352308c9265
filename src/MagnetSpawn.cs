/*
 * Once StartMagnetSpawn is sent, places a small pool of magnets in 10-unit bands ahead of the
 * snake, moving the pooled objects in turn rather than creating new ones.
 */
using UnityEngine;

public class MagnetSpawn : MonoBehaviour
{
    private float[] spawnXPositions = new float[5] { -2f, -1f, 0f, 1f, 2f };
    bool canMagnet = false;

    public GameObject bombPrefab;

	GameObject[] magnets;
    public int poolSize = 3;

    public float maxSpread = 10;
    public float minSpread;

    public int minSpawn;
    public int maxSpawn;

    int magnetNo = 0;

    void StartMagnetSpawn()
    {        
        // The sprite is set on the prefab before cloning, so every pooled copy gets it.
        if (GameController.celebrationMode == GameController.CELEBRATIONMODE.YES) bombPrefab.GetComponent<SpriteRenderer>().sprite = ColorManager.instance.celebratationMagnet;
        else bombPrefab.GetComponent<SpriteRenderer>().sprite = ColorManager.instance.normalManget;


        minSpread = GameController.instance.spawnMinY;
        maxSpread = minSpread + 10;

        magnets = new GameObject[poolSize];
        for (int i = 0; i < poolSize; i++)
        {
			magnets[i] = Instantiate (bombPrefab, GameController.instance.poolPosition, Quaternion.identity);
            magnets[i].transform.parent = transform;   
            magnets[i].transform.localScale = Vector3.one;
        }
        // Three calls fill three bands: with spawnMinY 5 they cover 5–15, 15–25 and 25–35, and
        // leave the window at 35–45.
        SetPosition();
        SetPosition();
        SetPosition();
        canMagnet = true;
    }

    private void Update()
    {
        if (GameController.gameState == GameController.GAMESTATE.GAME && canMagnet)
        {
            // Fills the next band once the head's local y passes 20 below the window top, e.g.
            // above 25 while the window is 35–45.
            if (SnakeMovement.instance.BodyParts[0].localPosition.y > (maxSpread - 20))
            {
                SetPosition();
            }
        }
    }

    void SetPosition()
    {
        if (!SnakeMovement.instance.magnetMode)
        {
            // The int overload of Random.Range excludes maxSpawn, so counts run from minSpawn to
            // maxSpawn - 1; asking for more than poolSize moves magnets placed earlier in the same
            // call.
            int noOfMagnets = Random.Range(minSpawn, maxSpawn);
            for (int i = 0; i < noOfMagnets; i++)
            {
                float xPos = spawnXPositions[Random.Range(0, spawnXPositions.Length)];
                float yPos = Mathf.Round(Random.Range(minSpread + 1, maxSpread - 1));

                // The band's midpoint, e.g. 10 in the 5–15 band, is pushed up 2 to 12.
                if (yPos == Mathf.Lerp(minSpread, maxSpread, 0.5f))
                {
                    yPos = yPos + 2;
                }

                // Setting position
                Vector3 tempPos = new Vector3(xPos, yPos, 0);

                magnets[magnetNo].GetComponent<SpriteRenderer>().enabled = true;
                magnets[magnetNo].GetComponent<Collider2D>().enabled = true;
                magnets[magnetNo].transform.localPosition = tempPos;
                magnetNo++;
                if (magnetNo >= poolSize) magnetNo = 0;
            }
        }   

        // The band advances even in magnet mode, so that band stays empty.
        minSpread = minSpread + 10;
        maxSpread = maxSpread + 10;
    }
}
