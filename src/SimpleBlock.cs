/*
 * Spawns bands of pooled blocks ahead of the snake. StartSpawn must run first: it fills a fixed
 * pool under this object and sets a 10-unit vertical band starting at GameController's spawnMinY.
 * During GAME, once the snake head climbs far enough, SetSimpleBox places a random number of
 * blocks at distinct grid spots in the band, colours each by game mode, then moves the band up 10.
 * Pool slots are reused round-robin, so later spawns relocate earlier blocks.
 */
using System.Collections.Generic;
using UnityEngine;
using JetBrains.Annotations;


public class SimpleBlock : MonoBehaviour
{


    public GameObject simpleBlock, simpleCelebrationBlock;
    private GameObject[] simpleBoxes;
    private int boxNo;
    public int poolSize;

    public int xFactor;
    /// <summary>
    /// Column lanes; spawned blocks take only these x values.
    /// </summary>
    private float[] spawnXPositions = new float[] { -2, -1, 0, 1, 2 };
    public Sprite[] blockColors;
    public int minSpawn = 5;
    public int maxSpawn = 10;
    private bool canSpawn;
    public float minYPos = 10, maxYPos = 20;
    public List<Vector3> spawnPositions = new List<Vector3>();

    public void StartSpawn()
    {
        minYPos = GameController.instance.spawnMinY;
        maxYPos = minYPos + 10f;

        simpleBoxes = new GameObject[poolSize];

        for (int i = 0; i < poolSize; i++)
        {
            if (GameController.celebrationMode == GameController.CELEBRATIONMODE.NO)
            {
                simpleBoxes[i] = Instantiate(simpleBlock, GameController.instance.poolPosition, Quaternion.identity);

            }
            else
            {
                simpleBoxes[i] = Instantiate(simpleCelebrationBlock, GameController.instance.poolPosition, Quaternion.identity);
            }
            simpleBoxes[i].transform.parent = this.transform;
            simpleBoxes[i].transform.localScale = Vector3.one;
        }
    }

    void Update()
    {

        if (GameController.gameState == GameController.GAMESTATE.GAME)
        { 
            // With a band of 10 to 20 this fires once the head passes y 0; each spawn raises
            // maxYPos by 10, so the next fires 10 units higher.
            if (SnakeMovement.instance.BodyParts[0].localPosition.y > maxYPos - 20f)
            {
                 SetSimpleBox();
            }
        }
    }
    public void SetSimpleBox()
    {
        // The int overload excludes its upper bound, so +1 makes maxSpawn reachable.
        int noOfBoxes = Random.Range(minSpawn, maxSpawn + 1);
        for (int i = 0; i < noOfBoxes; i++)
        {
            float xPos = spawnXPositions[Random.Range(0, spawnXPositions.Length)];

            // Rounding within a 2-unit margin, e.g. 12 to 18 for band 10 to 20, keeps positions on
            // whole units so equality finds duplicates.
            float yPos = Mathf.Round(Random.Range(minYPos + 2, maxYPos - 2));
            Vector3 spawPos = new Vector3(xPos, yPos, 0);


            if (spawnPositions.Count == 0)
            {
                canSpawn = true;
            }
            else
            {
                canSpawn = true;
                for (int ii = 0; ii < spawnPositions.Count; ii++)
                {
                    // A clash skips this block without retrying, so fewer than noOfBoxes may
                    // appear.
                    if (spawnPositions[ii] == spawPos)
                    {
                        canSpawn = false;
                        break;
                    }
                }
            }

            if (canSpawn)
            {
                simpleBoxes[boxNo].transform.localPosition = spawPos;
                spawnPositions.Add(spawPos);
                //Randomize Block w/ Random Color 
                SetBlockColor();
                // Advance only after SetBlockColor, which colours the slot at the current boxNo.
                boxNo++;

                if (boxNo >= poolSize)
                {
                    boxNo = 0;
                }
            }
        }
        minYPos += 10;
        maxYPos += 10;
        spawnPositions.Clear();

    }

    private void SetBlockColor()
    {
        Transform _trans = simpleBoxes[boxNo].transform.GetChild(0).transform;
        if (GameController.gameMode == GameController.GAMEMODE.COLOR)
        {
            int colorNumber = Random.Range(0, GameController.instance.numberOfColors);
            _trans.GetComponent<Blocks>().SetBlockToRandomColor(colorNumber);
            _trans.GetComponent<Blocks>().RestoreBlockToDefault();
            _trans.GetComponent<SpriteRenderer>().sprite = blockColors[colorNumber];
			_trans.GetComponent<Blocks>().EnableBars(Random.Range(0,4));
        }
        else
        {
            int bodyPartsCount = SnakeMovement.instance.BodyParts.Count;
            bodyPartsCount = Mathf.Clamp(bodyPartsCount, 1, 50);
            // The upper bound is exclusive, so with 10 body parts the number is 1 to 8.
            _trans.GetComponent<Blocks>().SetBlockColorAccordingToNumber(Random.Range(1, bodyPartsCount - 1));
            _trans.GetComponent<Blocks>().RestoreBlockToDefault();

			_trans.GetComponent<Blocks>().EnableBars(Random.Range(0,4));

        }
    }
}
