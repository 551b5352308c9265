/*
 * Bomb hazard. A head hit always hides and disables the bomb. Unless the snake is invincible or in
 * rocket mode, the hit strips five segments or, with five or fewer parts, ends the game. Each
 * stripped part is removed from BodyParts, drifted to a random offset, faded with iTween and
 * destroyed 1.5 s later. A lingering magnet overlap removes either the bomb or the magnet.
 */
using UnityEngine;
using System.Collections;

public class Bomb : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Head")
        {
            GetComponent<SpriteRenderer>().enabled = false;
            GetComponent<Collider2D>().enabled = false;
            if (!SnakeMovement.instance.isInvincible && !SnakeMovement.instance.rocketMode)
            {
                SnakeMovement.instance.PlayBombParticle();
                int snakeLength = SnakeMovement.instance.BodyParts.Count;
                SoundController._SC.PlayBomb();
                // More than five ensures a head remains after five removals. Example: six parts
                // leave one.
                if (snakeLength > 5)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        Transform snakePart = SnakeMovement.instance.BodyParts[0];
                        Vector3 pos = snakePart.localPosition;
                        SnakeMovement.instance.PlayBombParticle();
                        // The detached part loses its collider so it cannot trigger anything while
                        // it flies off.
                        snakePart.GetComponent<Collider2D>().enabled = false;
                        SnakeMovement.instance.BodyParts.RemoveAt(0);
                        // Float Random.Range with reversed bounds still returns a value between
                        // -10 and 10.
                        float x = UnityEngine.Random.Range(10, -10);
                        float y = UnityEngine.Random.Range(10, -10);
                        iTween.MoveTo(snakePart.gameObject, iTween.Hash("position", new Vector3(snakePart.localPosition.x + x, snakePart.transform.localPosition.y + y, 0), "time", 1, "islocal", true, "easetype", iTween.EaseType.linear));
                        iTween.FadeTo(snakePart.gameObject, iTween.Hash("alpha", 0, "time", 1, "islocal", true, "delay", 0.3f, "includechildren", false));
                        StartCoroutine(DestroySnakePart(snakePart.gameObject));
                        SnakeMovement.instance.AssignHead();
                        Transform newhead = SnakeMovement.instance.BodyParts[0];
                        // The next part becomes head and takes the removed head's x, keeping the
                        // lane.
                        newhead.localPosition = new Vector3(pos.x, newhead.localPosition.y, 0);

                        // The label shows the count minus one.
                        SnakeMovement.instance.SnakeLength.text = (SnakeMovement.instance.BodyParts.Count - 1).ToString();
                    }
                }
                else
                {
                    // GameOver is called first, then every part is hidden in place.
                    GameController.instance.GameOver();
                    for (int i = 0; i < snakeLength; i++)
                    {
                        SnakeMovement.instance.BodyParts[i].gameObject.SetActive(false);
                    }

                }
            }
        }


    }
    void OnTriggerStay2D(Collider2D collider)
    {

        if (collider.tag == "Magnet")
        {
            // A magnet near a short snake takes the bomb away; with more than 5 segments the magnet
            // is removed instead.
            if (SnakeMovement.instance.BodyParts.Count <= 5)
            {

                GetComponent<Collider2D>().enabled = false;
                gameObject.transform.localPosition = GameController.instance.poolPosition;
            }
            else
            {
                collider.enabled = false;
                collider.transform.localPosition = GameController.instance.poolPosition;
            }

        }
    }
    IEnumerator DestroySnakePart(GameObject snakePart)
    {
        // Waits past the 1 s move and the 0.3 s delayed fade before destroying.
        yield return new WaitForSeconds(1.5f);
        Destroy(snakePart);
    }
}
