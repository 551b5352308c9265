/*
 * Sets SnakeMovement's isBarCollided flag while a collider tagged "Head" stays inside this
 * trigger, and clears it when that collider leaves.
 */
using UnityEngine;

public class BarCollision : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
	}

    void OnTriggerStay2D(Collider2D collider)
    {
        if (collider.gameObject.tag == "Head")
        {
            SnakeMovement.instance.isBarCollided = true;
        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        if (collider.gameObject.tag == "Head")
        {
            SnakeMovement.instance.isBarCollided = false;
        }
    }

}
