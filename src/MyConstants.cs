using UnityEngine;

/// <summary>
/// PlayerPrefs key names. Changing a string orphans the value already stored under it.
/// </summary>
public class MyConstants : MonoBehaviour {

    public static readonly string IS_LAUNCHED_FOR_FIRSTTIME = "IS_LAUNCHED_FOR_FIRSTTIME";
    public static readonly string HIGHSCORE = "HIGHSCORE";
    public static readonly string SOUND_ON = "SOUND_ON";
    public static readonly string IS_INAPP = "IS_INAPP";
    public static readonly string CONTINUE_GAME = "CONTINUE_GAME";

    void Start()
    {
        // Same defaults as WelterenSplash. Whichever runs first sets the flag, so the defaults are
        // applied once.
        if (!MyUtils.GetBool(IS_LAUNCHED_FOR_FIRSTTIME))
        {
            MyUtils.SetBool(IS_LAUNCHED_FOR_FIRSTTIME, true);
            MyUtils.SetInt(HIGHSCORE, 0);
            MyUtils.SetBool(SOUND_ON, true);
        }
    }
}
