/*
 * Places decorative pooled objects on both screen sides during celebration mode. StartSpawn builds
 * ten instances and must run before Update, since webs is null until then. Update places a band of
 * one to four whenever the head nears the current band's top.
 */
using UnityEngine;

public class CelebrationBG : MonoBehaviour
{

    public GameObject[] prefabs;
    GameObject[] webs;
    int webNo;
    float minYPos;
    float maxYPos;

    int poolSize = 10;
    float[] spawnXpos = new float[] { 1.6F, -1.6F };
    int minSpawn = 1;
    int maxSpawn = 4;
    void StartSpawn()
    {
        minYPos = GameController.instance.spawnMinY;
        maxYPos = minYPos + 10;
        webs = new GameObject[poolSize];
        for (int i = 0; i < poolSize; i++)
        {
            // Indices 0 to 4 use prefabs[i] and 5 to 9 reuse prefabs[i - 5], so prefabs needs at
            // least five entries and each appears twice.
            if (i >= 0 && i <= 4)
            {
                webs[i] = Instantiate(prefabs[i], GameController.instance.poolPosition, Quaternion.identity);
            }
            else
            {
                webs[i] = Instantiate(prefabs[i - 5], GameController.instance.poolPosition, Quaternion.identity);
            }

            webs[i].transform.parent = transform;
            webs[i].transform.localScale = Vector3.one;

        }
    }
    void Update()
    {
        if (GameController.gameState == GameController.GAMESTATE.GAME)
        {
            if (GameController.celebrationMode == GameController.CELEBRATIONMODE.YES)
            {
                if (SnakeMovement.instance.BodyParts[0].localPosition.y > maxYPos - 20)
                {
                    SetPosition();
                }
            }
        }
    }
    void SetPosition()
    {
        // The +1 makes the exclusive int upper bound include maxSpawn, giving 1 to 4.
        int noOfWeb = UnityEngine.Random.Range(minSpawn, maxSpawn + 1);
        for (int i = 0; i < noOfWeb; i++)
        {

            float randX = spawnXpos[UnityEngine.Random.Range(0, spawnXpos.Length)];
            // The left-side position is mirrored by flipping x scale, and the right side resets
            // it.
            if (randX == -1.6F)
            {
                webs[webNo].transform.localScale = new Vector3(-1, 1, 1);

            }
            else
            {
                webs[webNo].transform.localScale = new Vector3(1, 1, 1);
            }
            // Unlike the other spawners, Y is not rounded and may fall anywhere in the band.
            float randY = UnityEngine.Random.Range(minYPos, maxYPos);
            Vector3 position = new Vector3(randX, randY, 0);

            webs[webNo].transform.localPosition = position;
            webNo++;
            if (webNo >= poolSize)
            {
                webNo = 0;
            }
        }
        maxYPos += 10;
        minYPos += 10;
    }
}
