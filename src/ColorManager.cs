using UnityEngine;

/// <summary>
/// The sprites the blocks, snake, food, bombs and magnets take, set in the scene.
/// </summary>
public class ColorManager : MonoBehaviour
{
    public static ColorManager instance;

    /// <summary>
    /// Number-mode block sprites: the one for count n is [n - 1], 50 in all.
    /// </summary>
    public Sprite[] numberModeColors;
    /// <summary>
    /// Snake skins, food and colour-mode colours; index 4 is the celebration skin.
    /// </summary>
    public Sprite[] ColorModeColors;

    public Sprite normalBomb, celebratationBomb;
    public Sprite normalManget, celebratationMagnet;

    void Awake()
    {
        instance = this;
    }
}
