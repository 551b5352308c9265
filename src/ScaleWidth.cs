/*
 * Sizes this object uniformly to a fifth of the game's screen width at start and whenever R is
 * pressed.
 */
using UnityEngine;

public class ScaleWidth : MonoBehaviour
{
    void Start()
    {
        SetBoxSize();
    }
    public void SetBoxSize()
    {
        this.transform.localScale = Vector3.one * (GameController.instance.ScreenWidth / 5);
    }


    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            SetBoxSize();
        }
    }
}
