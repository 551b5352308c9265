using UnityEngine;

/// <summary>
/// The snake picture on the main menu.
/// </summary>
public class SnakeAnimationSplash : MonoBehaviour
{
    void Start()
    {
        ChangeSnakeColor();
    }

    public void ChangeSnakeColor()
    {
        GetComponent<SpriteRenderer>().sprite = ColorManager.instance.ColorModeColors[SnakeMovement.colorNo];
    }
}
