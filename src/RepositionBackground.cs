/*
 * Loops a background tile: once it falls below -length it jumps up by 2 * length, e.g. with length
 * 10 it moves from y -10.2 to 9.8. The Vector2 cast resets z to 0.
 */
using UnityEngine;

public class RepositionBackground : MonoBehaviour
{
    private float groundHorizontalLength;

    public float length;

    void Start()
    {
        
    }

    void Update()
    {
        if (transform.position.y < -length)
        {
            RespositionBG();
        }
    }

    private void RespositionBG()
    {
        Vector2 groundOffSet = new Vector2(0, length * 2f);
        transform.position = (Vector2)transform.position + groundOffSet;
    }
}
