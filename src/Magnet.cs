/*
 * Collects a magnet when the snake head touches it: it hides and disables the object so the pool
 * can place it again, then starts magnet mode.
 */
using UnityEngine;

public class Magnet : MonoBehaviour {

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Head")
        {
            // Starting magnet mode
            GetComponent<SpriteRenderer>().enabled = false;
            GetComponent<Collider2D>().enabled = false;
            SnakeMovement.instance.StartMagnetMode();
        }
    }
}
