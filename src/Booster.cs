/*
 * Rocket pickup. A head hit hides and disables it and starts rocket mode, unless rocket or magnet
 * mode is already on. A magnet overlap sends it to the pool position instead.
 */
using UnityEngine;

public class Booster : MonoBehaviour
{

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Head")
        {
            GetComponent<BoxCollider2D>().enabled = false;
            GetComponent<SpriteRenderer>().enabled = false;
            if (!SnakeMovement.instance.rocketMode && !SnakeMovement.instance.magnetMode)
            {
                SnakeMovement.instance.StartRocketMode();
            }

        }

    }
    void OnTriggerStay2D(Collider2D collider)
    {
        if (collider.tag == "Magnet")
        {

            GetComponent<Collider2D>().enabled = false;
            gameObject.transform.localPosition = GameController.instance.poolPosition;
        }
    }
}
