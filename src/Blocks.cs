/*
 * Resolves what happens when the snake's current head enters a block during play. In color mode
 * each hit costs the head segment, and the block breaks only when the lost segment's colorIndex
 * matches its own. Otherwise the edge collider reopens after 0.05 s for the next head. In number
 * mode each hit costs one segment and lowers numberIndex, and the block breaks at zero. A hit with
 * one part left ends the game, and invincible or rocket snakes break the block outright. Overlaps
 * with other pooled objects move a SimpleBlock's parent to the pool position.
 */
using UnityEngine;

public class Blocks : MonoBehaviour
{
    public int colorIndex;
    public int numberIndex;
    public Transform barParent;
    public TextMesh blockCount;
    bool firstCollision = false;

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (GameController.gameState == GameController.GAMESTATE.GAME)
        {
            // Only the current head counts: the transform check ignores any other object tagged
            // Head.
            if (collider.gameObject.tag == "Head" && collider.transform == SnakeMovement.instance.BodyParts[0])
            {
                SnakeMovement.instance.PlayCollisionParticles();
                // Invincible or rocket snakes skip segment loss and fall through to the branch
                // that breaks the block without a collision sound.
                if (!SnakeMovement.instance.isInvincible && !SnakeMovement.instance.rocketMode)
                {
                    GameController.instance.IncreaseScore(1);
                    SoundController._SC.PlayBlockCollision();
                    // With at least two parts the head can be sacrificed; with only one left the
                    // hit is fatal.
                    if (SnakeMovement.instance.BodyParts.Count > 1)
                    {
                        // The edge collider stays off while the head is swapped, so the same
                        // contact cannot fire again. EnableCollider turns it back on if the block
                        // survives.
                        GetComponent<EdgeCollider2D>().enabled = false;
                        SnakeMovement.instance.isBarCollided = true;
                        collider.gameObject.SetActive(false);
                        // The new head keeps its own y but takes the old head's x, staying in the
                        // lane of the hit. Example: old head (1.0, 20) and next part (0.4, 19.5)
                        // give a new head at (1.0, 19.5).
                        Vector3 pos = SnakeMovement.instance.BodyParts[0].localPosition;
                        SnakeMovement.instance.RemoveBodyPart();
                        SnakeMovement.instance.AssignHead();
                        Vector3 newPos = SnakeMovement.instance.BodyParts[0].localPosition;
                        SnakeMovement.instance.BodyParts[0].localPosition = new Vector3(pos.x, newPos.y, 0);


                        if (GameController.gameMode == GameController.GAMEMODE.COLOR)
                        {
                            // Compares the removed head's color, not the new head's. A mismatching
                            // snake keeps losing segments on each reopened hit until a matching
                            // segment reaches the front.
                            if (collider.gameObject.GetComponent<BodyPart>().colorIndex == colorIndex)
                            {
                                DestroyBlock();
                                SnakeMovement.instance.isBarCollided = false;
                                // currSpeed goes back to the game speed once the block is gone.
                                SnakeMovement.instance.currSpeed = GameController.instance.speed;
                            }
                            else
                            {

                                Invoke("EnableCollider", 0.05f);

                            }
                        }
                        else
                        {
                            // Each hit costs exactly one segment. Example: numberIndex 3 shows 2,
                            // then 1, then 0 and breaks on the third hit, costing three segments.
                            if (numberIndex > 0)
                            {
                                numberIndex--;
                                transform.GetChild(0).GetComponent<TextMesh>().text = numberIndex.ToString();
                                // On the final hit this is called with 0, which matches neither
                                // branch, so the sprite is left as it was before DestroyBlock
                                // hides it.
                                SetBlockColorAccordingToNumber(numberIndex);
                                if (numberIndex == 0)
                                {
                                    DestroyBlock();
                                    SnakeMovement.instance.isBarCollided = false;
                                    SnakeMovement.instance.currSpeed = GameController.instance.speed;

                                    // Breaking a StarBlock hides its second child, adds 5 to
                                    // invincibleNumber and starts rocket mode.
                                    if (gameObject.tag == "StarBlock")
                                    {
                                        transform.GetChild(1).gameObject.SetActive(false);
                                        GameController.instance.invincibleNumber += 5;
                                        SnakeMovement.instance.StartRocketMode();
                                    }
                                }
                                else
                                {
                                    Invoke("EnableCollider", 0.05f);
                                }
                            }



                        }


                    }
                    else
                    {
                        // Game over path: the last part is hidden, and the length label is cleared
                        // and reparented under the object named "Snake".
                        collider.gameObject.SetActive(false);
                        SnakeMovement.instance.SnakeLength.text = string.Empty;
                        SnakeMovement.instance.SnakeLength.transform.SetParent(GameObject.Find("Snake").transform);
                        // When the CONTINUE_GAME flag is set the block is left intact.
                        if (!MyUtils.GetBool(MyConstants.CONTINUE_GAME))
                        {
                            DestroyBlock();
                        }
                        if (gameObject.tag == "StarBlock")
                        {
                            transform.GetChild(1).gameObject.SetActive(false);
                        }
                        GameController.instance.GameOver();


                    }



                }
                else
                {

                    // Rocket mode scores the block's remaining count; invincibility scores nothing
                    // here.
                    if (SnakeMovement.instance.rocketMode)
                    {
                        GameController.instance.IncreaseScore(numberIndex);
                    }


                    DestroyBlock();
                    if (gameObject.tag == "StarBlock")
                    {
                        transform.GetChild(1).gameObject.SetActive(false);
                    }
                }


            }
            else if (collider.tag == "Spinner" && gameObject.name == "SimpleBlock")
            {

                // A block overlapping a spinner sends its whole parent group to the pool position
                // and turns off both colliders.
                transform.parent.localPosition = GameController.instance.poolPosition;
                GetComponent<BoxCollider2D>().enabled = false;
                GetComponent<EdgeCollider2D>().enabled = false;
            }
            else if (collider.tag == "Food" && gameObject.name == "SimpleBlock")
            {
                transform.parent.localPosition = GameController.instance.poolPosition;
            }
            else if (collider.tag == "Bomb" && gameObject.name == "SimpleBlock")
            {

                transform.parent.localPosition = GameController.instance.poolPosition;
            }
            else if (collider.tag == "Magnet" && gameObject.name == "SimpleBlock")
            {
                // GetComponent<Collider2D> disables whichever Collider2D it returns first, not a
                // named one.
                GetComponent<Collider2D>().enabled = false;
                transform.parent.localPosition = GameController.instance.poolPosition;
            }
            else if (collider.tag == "Booster" && gameObject.name == "SimpleBlock")
            {
                // Here the booster is moved to the pool, not the block.
                collider.enabled = false;
                collider.transform.localPosition = GameController.instance.poolPosition;

            }
        }

    }

    /// <summary>
    /// Invoked 0.05 s after a surviving hit. Clearing isBarCollided also lets CameraFollow resume
    /// tracking.
    /// </summary>
    void EnableCollider()
    {
        GetComponent<EdgeCollider2D>().enabled = true;
        SnakeMovement.instance.isBarCollided = false;
    }
    void OnCollisionEnter2D(Collision2D collider)
    {

        // A bar that belongs to another block's barParent is hidden on contact with a SimpleBlock.
        if (gameObject.name == "SimpleBlock" && collider.gameObject.tag == "Bar" && collider.transform.parent != barParent)
        {
            collider.gameObject.SetActive(false);

        }
    }
    /// <summary>
    /// Values 1 to 50 use sprite lifeForColor - 1, and anything above 50 uses sprite 49 with the
    /// real count shown. Example: 7 uses numberModeColors[6], and 120 shows "120" on sprite 49.
    /// Zero or negative values change nothing.
    /// </summary>
    public void SetBlockColorAccordingToNumber(int lifeForColor)
    {
        if (lifeForColor != 0 && lifeForColor <= 50)
        {
            GetComponent<SpriteRenderer>().sprite = ColorManager.instance.numberModeColors[lifeForColor - 1];
            numberIndex = lifeForColor;
            blockCount.text = numberIndex.ToString();
        }
        else if (lifeForColor > 50)
        {
            numberIndex = lifeForColor;
            blockCount.text = numberIndex.ToString();
            GetComponent<SpriteRenderer>().sprite = ColorManager.instance.numberModeColors[49];
        }
    }

    /// <summary>
    /// Sets colorIndex and re-enables the block, but assigns no sprite.
    /// </summary>
    public void SetBlockToRandomColor(int randomColor)
    {
        colorIndex = randomColor;
        RestoreBlockToDefault();
    }
    public void EnableBars(int number)
    {
        if (gameObject.name == "SimpleBlock")
        {
            // A SimpleBlock first hides its first four bars.
            for (int i = 0; i < 4; i++)
            {
                barParent.GetChild(i).gameObject.SetActive(false);
            }
        }
        // Int Random.Range excludes the upper bound, so one of the first three bars moves to a
        // position from 0 to 2. This shuffles which bars the loop below turns on.
        barParent.GetChild(Random.Range(0, 3)).SetSiblingIndex(Random.Range(0, 3));
        // Activates the first number children, so number must not exceed barParent's child count.
        for (int i = 0; i < number; i++)
        {
            barParent.transform.GetChild(i).gameObject.SetActive(true);
        }
    }
    public void RestoreBlockToDefault()
    {
        GetComponent<Collider2D>().enabled = true;
        GetComponent<SpriteRenderer>().enabled = true;
        GetComponent<EdgeCollider2D>().enabled = true;
        blockCount.transform.localPosition = new Vector3(0, 0.05f, -1);
        // A second child marks a star block. It is destroyed at frame end and the block is
        // retagged Block for reuse as a plain block.
        if (transform.childCount == 2)
        {
            Destroy(transform.GetChild(1).gameObject);
            gameObject.tag = "Block";
        }

    }
    /// <summary>
    /// The block is only hidden and made non-colliding, and its object stays in place.
    /// RestoreBlockToDefault brings it back.
    /// </summary>
    public void DestroyBlock()
    {
        GetComponent<EdgeCollider2D>().enabled = false;
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<SpriteRenderer>().enabled = false;
        blockCount.text = string.Empty;

    }

}
