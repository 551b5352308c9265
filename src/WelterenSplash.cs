/*
 * Writes first-launch defaults to PlayerPrefs, then loads the scene named Main after 3 seconds.
 * The flag check keeps an existing high score and sound setting from being reset.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WelterenSplash : MonoBehaviour {

	void Start () {

        SetConstants();
        Invoke("ChangeScene", 3);	

	}

    void SetConstants()
    {
        if (!MyUtils.GetBool(MyConstants.IS_LAUNCHED_FOR_FIRSTTIME))
        {
            MyUtils.SetBool(MyConstants.IS_LAUNCHED_FOR_FIRSTTIME, true);
            MyUtils.SetInt(MyConstants.HIGHSCORE, 0);
            MyUtils.SetBool(MyConstants.SOUND_ON, true);
        }
    }

    void ChangeScene()
    {
        SceneManager.LoadScene("Main");
    }
}
