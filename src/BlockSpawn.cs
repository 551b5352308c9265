/*
 * Keeps a pool of block rows and moves the next pooled row upward as the snake climbs. Each move
 * then fills the row's five children with numbers or colors, depending on GameController.gameMode.
 * Update checks the snake head's height against spawnYPosition. PositionBlock places the row,
 * advances the height by 10 and cycles currentObj through the pool. StartSpawn must run before
 * Update sees the GAME state, because it creates the objects array.
 */
using UnityEngine;

public class BlockSpawn : MonoBehaviour {

    public GameObject blockPrefab;
    public GameObject celebrationBlockPrefab;
    public GameObject starPrefab;
    public int poolSize;
    public GameObject[] objects;
    /// <summary>
    /// Index of the next pooled row to place. It wraps to 0 after the last row, so rows are reused
    /// in order.
    /// </summary>
    public int currentObj;
    public float spawnXPosition;
    public float spawnYPosition = 10;

    public Sprite[] blockColors;

    /// <summary>
    /// Stays false until the first row in number mode is filled, so that first row only gets values
    /// of 1 or 2.
    /// </summary>
    bool firstTimeDone = false;

	public void StartSpawn () {
        objects = new GameObject[poolSize];

        for (int i = 0; i < poolSize; i++)
        {
            if (GameController.celebrationMode == GameController.CELEBRATIONMODE.NO)
            {
                objects[i] = Instantiate(blockPrefab, GameController.instance.poolPosition, Quaternion.identity);
            }
            else
            {
                objects[i] = Instantiate(celebrationBlockPrefab, GameController.instance.poolPosition, Quaternion.identity);
            }
            objects[i].transform.SetParent(transform);
            objects[i].transform.localScale = Vector3.one;
        }
        
	}
	
	// Update is called once per frame
	void Update () {
        if (GameController.gameState == GameController.GAMESTATE.GAME)
        {
            // For example, with spawnYPosition 10 a row is placed once the head's local y passes
            // 4. The height then becomes 20, so the next placement waits until y passes 14.
            if (SnakeMovement.instance.BodyParts[0].localPosition.y > spawnYPosition - 6)
            {
                PositionBlock();
            }
        }
	}

    void SetBlockColor()
    {
        if (GameController.gameMode == GameController.GAMEMODE.COLOR)
        {
            SetRandomColor();
        }
        else
        {
            SetRandomNumber();
        }
    }

    public void SetRandomNumber()
    {
        Transform blockParent = objects[currentObj].transform;
        // These two slots are drawn independently, so they can be the same child.
        int numberPos = Random.Range(0, 5);
        int starPos = Random.Range(0, 5);
        for (int i = 0; i < 5; i++)
        {
            Transform currentBlock = blockParent.GetChild(i);
            // Each child is reset first because pooled rows still hold their previous values.
            currentBlock.GetComponent<Blocks>().RestoreBlockToDefault();
            int num = 0;
            if (firstTimeDone)
            {
                if (i == numberPos)
                {
                    // With 9 body parts, 9/2 gives 4 and Range(1, 4) yields 1 to 3. With fewer
                    // than 2 parts, num stays 0 and the block is removed.
                    int numLength = Mathf.Clamp(SnakeMovement.instance.BodyParts.Count / 2, 0, 50);
                    if (numLength != 0)
                    {
                        num = Random.Range(1, numLength);
                    }
                }
                else if (i == starPos)
                {
                    // A star block appears only on a slot apart from the number slot, and never in
                    // rocket mode; otherwise the slot gets an ordinary 1 to 50 value.
                    if(starPos != numberPos && !SnakeMovement.instance.rocketMode)
                    {
                        num = GameController.instance.invincibleNumber;
                        currentBlock.tag = "StarBlock";
                    }
                    else
                    {
                        num = Random.Range(1, 51);
                    }
                }
                else
                {
                    num = Random.Range(1, 51);
                }
            }
            else
            {
                // The flag is set only on the fifth child, so the whole first row takes this
                // branch.
                num = Random.Range(1, 3);
                if(i == 4)
                {
                    firstTimeDone = true;
                }
            }
            if (num != 0)
            {
                currentBlock.GetComponent<Blocks>().SetBlockColorAccordingToNumber(num);
                if(currentBlock.tag == "StarBlock")
                {
                    SetStarOnBlock(currentBlock);
                }
            }
            else
            {
                // When num is 0, the slot is emptied and a second child is hidden, such as a star
                // added by SetStarOnBlock on an earlier pass.
                currentBlock.GetComponent<Blocks>().DestroyBlock();
                if(currentBlock.transform.childCount == 2)
                {
                    currentBlock.transform.GetChild(1).gameObject.SetActive(false);
                }
            }
        }
    }

    public void SetRandomColor()
    {
        Transform blockParent = objects[currentObj].transform;
        // One random slot always takes the head's color, so every row offers a match. The other
        // slots draw from numberOfColors and may match too.
        int colorIndex = SnakeMovement.instance.BodyParts[0].GetComponent<BodyPart>().colorIndex;
        int numIndex = Random.Range(0, 5);
        for (int i = 0; i < 5; i++)
        {
            Transform currentBlock = blockParent.GetChild(i);
            if (i == numIndex)
            {
                currentBlock.GetComponent<Blocks>().SetBlockToRandomColor(colorIndex);
                currentBlock.GetComponent<SpriteRenderer>().sprite = blockColors[colorIndex];
            }
            else
            {
                int idx = Random.Range(0, GameController.instance.numberOfColors);
                currentBlock.GetComponent<Blocks>().SetBlockToRandomColor(idx);
                currentBlock.GetComponent<SpriteRenderer>().sprite = blockColors[idx];
            }
        }
    }
    
    public void SetStarOnBlock(Transform starBlock)
    {
        // A new star is created for each star block. It sits below centre, and the count label is
        // moved up to make room.
        GameObject star = Instantiate(starPrefab);
        star.transform.SetParent(starBlock);
        star.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        star.transform.localPosition = new Vector3(0, -0.15f, 0);
        starBlock.GetComponent<Blocks>().blockCount.transform.localPosition = new Vector3(0, 0.27f, -1);
    }

    public void PositionBlock()
    {
        // The row takes the current height before that height is advanced, and PositionBlock then
        // publishes the advanced value as spawnMinY.
        objects[currentObj].transform.localPosition = new Vector2(spawnXPosition, spawnYPosition);
        SetBlockColor();
        spawnYPosition += 10;
        currentObj++;
        if (currentObj >= objects.Length)
        {
            currentObj = 0;
        }
        GameController.instance.spawnMinY = spawnYPosition;
    }
}
