/*
 * Food pickup that grows the snake. When eaten it hides itself and adds one segment in color mode,
 * or numberIndex segments in number mode, recoloring the head each time. While magnet mode is on,
 * food within 3.1 units is retagged FoodFollow and eased toward the head each frame until eaten.
 * RestoreToDefault and SetFoodCount ready a pooled item for reuse.
 */
using UnityEngine;
using System;
public class Food : MonoBehaviour
{

    public int colorIndex;
    public int numberIndex;
    public TextMesh foodCount;
    bool magnetMode = false;
    bool followHead = true;
    void Start()
    {

    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Head")
        {
            magnetMode = false;
            // Clearing followHead stops Follow, so eaten food stays where it was.
            followHead = false;
            GetComponent<Collider2D>().enabled = false;
            GetComponent<SpriteRenderer>().enabled = false;
            foodCount.text = string.Empty;
            SoundController._SC.PlayFoodPick();

            AddBodyPart();
            gameObject.tag = "Food";
        }
        else if (other.tag == "Bomb" || other.tag == "Magnet")
        {
            // A bomb or magnet overlapping food is moved to the pool, not the food.
            other.GetComponent<Collider2D>().enabled = false;
            other.transform.localPosition = GameController.instance.poolPosition;
        }
    }

    void AddBodyPart()
    {
        if (GameController.gameMode == GameController.GAMEMODE.COLOR)
        {
            SnakeMovement.instance.AddBodyPart();
            SnakeMovement.instance.ChangeHeadColor(colorIndex);
        }
        else
        {
            for (int i = 1; i <= numberIndex; i++)
            {
                SnakeMovement.instance.AddBodyPart();
                SnakeMovement.instance.ChangeHeadColor(colorIndex);
            }
        }

    }
    void Update()
    {
        if (GameController.gameState == GameController.GAMESTATE.GAME)
        {
            if (SnakeMovement.instance.magnetMode)
            {

                Vector3 headPosition = SnakeMovement.instance.BodyParts[0].localPosition;
                // Once latched, magnetMode stays on until eaten or restored, even if the snake's
                // magnet mode ends.
                if (Mathf.Abs(Vector3.Distance(transform.localPosition, headPosition)) < 3.1f && !magnetMode)
                {
                    magnetMode = true;
                    gameObject.tag = "FoodFollow";
                }
            }
            if (magnetMode && followHead)
            {
                Follow();

            }

        }
    }
    void Follow()
    {
        Vector3 headPosition = SnakeMovement.instance.BodyParts[0].localPosition;
        Vector3 foodPosition = transform.localPosition;

        // Closes 30 percent of the gap each frame. Example: 10 units away becomes 7, then 4.9.
        foodPosition.x = Mathf.Lerp(foodPosition.x, headPosition.x, 0.3f);
        foodPosition.y = Mathf.Lerp(foodPosition.y, headPosition.y, 0.3f);

        transform.localPosition = foodPosition;

    }
    public void RestoreToDefault()
    {
        magnetMode = false;
        followHead = true;
        GetComponent<SpriteRenderer>().enabled = true;
        GetComponent<Collider2D>().enabled = true;
        gameObject.tag = "Food";


    }
    public void SetFoodCount()
    {
        // Int Random.Range excludes 6, giving counts 1 to 5.
        int randomNo = UnityEngine.Random.Range(1, 6);
        foodCount.text = randomNo.ToString();
        numberIndex = randomNo;



    }
}
