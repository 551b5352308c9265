/*
 * Keeps a pool of 24 food items and places a band of them ahead of the snake whenever the head
 * nears the current band's top. StartSpawn only builds the pool and places no bands. Within a
 * band, duplicate positions are rejected through spawnPositions, which is cleared afterward. In
 * color mode each item gets a random color; in number mode it uses SnakeMovement.colorNo and a
 * random count.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class FoodSpawn : MonoBehaviour
{

	private GameObject[] food;
	private int foodNo;
	private bool canSpawn;
	public float minSpread;
	public float maxSpread = 10f;
	public float xFactor;
	public int minSpawn;
	public int maxSpawn;
	int poolSize = 24;
	float[] spawnXPositions = new float[] { -2, -1, 0, 1, 2 };

	public GameObject FoodPrefab;
	public GameObject celebrationFoodPrefab;
	public List<Vector3> spawnPositions = new List<Vector3> ();

    public void StartSpawn()
    {

        food = new GameObject[poolSize];
        for (int i = 0; i < poolSize; i++)
        {
            if (GameController.celebrationMode == GameController.CELEBRATIONMODE.NO)
            {
                food[i] = Instantiate(FoodPrefab, GameController.instance.poolPosition, Quaternion.identity);
            }
            else
            {
                food[i] = Instantiate(celebrationFoodPrefab, GameController.instance.poolPosition, Quaternion.identity);
            }
            food[i].transform.parent = transform;
            food[i].transform.localScale = Vector3.one;
        }
    }
	void Update ()
	{
		if (GameController.gameState == GameController.GAMESTATE.GAME) {
			// Only one band is placed per frame, so a head far past maxSpread catches up over
			// several frames.
			if (SnakeMovement.instance.BodyParts[0].localPosition.y > maxSpread -20) {

				SetFood ();
			}
		}
	}
    void SetFood ()
    {
        // Random.Range(minSpawn, maxSpawn - 1) gives minSpawn to maxSpawn - 2. Example: 2 and 6
        // give 2 to 4 items.
        int noOfFood = UnityEngine.Random.Range(minSpawn, maxSpawn - 1);
        for (int i = 0; i < noOfFood; i++)
        {


            float randX = spawnXPositions[UnityEngine.Random.Range(0, spawnXPositions.Length)];
            float randY = Mathf.Round(UnityEngine.Random.Range(minSpread + 1, maxSpread - 1));
            Vector3 position = new Vector3(randX, randY, 0);
            // A duplicate position is skipped without retrying, so a band can hold fewer than
            // noOfFood items. foodNo advances only on placement.
            if (spawnPositions.Count == 0)
            {
                canSpawn = true;
            }
            else
            {
                canSpawn = true;
                for (int j = 0; j < spawnPositions.Count; j++)
                {
                    if (spawnPositions[j] == position)
                    {
                        canSpawn = false;
                        break;
                    }

                }
            }

            if (canSpawn)
            {
                spawnPositions.Add(position);
                GameObject foodItem = food[foodNo];
                // The item's state, tag and visibility are reset before it is reused.
                foodItem.GetComponent<Food>().RestoreToDefault();

                foodItem.transform.localPosition = position;
                int colorIndex;
                if (GameController.gameMode == GameController.GAMEMODE.COLOR)
                {
                    colorIndex = UnityEngine.Random.Range(0, GameController.instance.numberOfColors);
                }
                else
                {
                    colorIndex = SnakeMovement.colorNo;
                    foodItem.GetComponent<Food>().SetFoodCount();

                }
                // Both modes draw the sprite from ColorModeColors, so colorNo must be in its
                // range.
                foodItem.GetComponent<SpriteRenderer>().sprite = ColorManager.instance.ColorModeColors[colorIndex];
                foodItem.GetComponent<Food>().colorIndex = colorIndex;
                foodNo++;
                if (foodNo >= poolSize)
                {
                    foodNo = 0;
                }

            }

        }
        maxSpread += 10;
        minSpread += 10;
        // Clearing the list limits duplicate checks to one band. Bands cannot collide anyway,
        // since rounded Y stays inside each band's edges.
        spawnPositions.Clear();

    }
}
