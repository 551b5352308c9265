/*
 * Handles the pause menu opened by GameController.PauseGame: resume, the sound toggle, and
 * quitting the run by reloading the active scene. Both ways out restore Time.timeScale and clear
 * isPauseEnable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PausePanel : MonoBehaviour {

    public GameObject PauseParent;
    public Image soundButton;

    public Sprite SoundOn;
    public Sprite SoundOff;

    private void OnEnable()
    {
        if (MyUtils.GetBool(MyConstants.SOUND_ON)) soundButton.sprite = SoundOn;
        else soundButton.sprite = SoundOff;
    }

    public void Quit()
    {
        SoundController._SC.PlayQuit();
        // Restored first because WaitForSeconds uses scaled time, so with time frozen the
        // coroutines below would never finish.
        Time.timeScale = 1;
        GameController.Instance.isPauseEnable = false;
        StartCoroutine(HideAd());
        StartCoroutine(LoadScene());        
    }

    IEnumerator HideAd()
    {
        yield return new WaitForSeconds(.1f);
        AdsController.Instance.HIDE_ADMOB_BANNER();
    }

    IEnumerator LoadScene()
    {
        yield return new WaitForSeconds(.1f);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void Resume()
    {
        SoundController._SC.PlayButtonTap();
        PauseParent.SetActive(false);
        Time.timeScale = 1;
        // Clearing the flag lets a later answer in GameController's quit dialog restore time
        // again.
        GameController.Instance.isPauseEnable = false;
    }

    public void SoundControl()
    {
        if (MyUtils.GetBool(MyConstants.SOUND_ON))
        {
            soundButton.sprite = SoundOff;
            MyUtils.SetBool(MyConstants.SOUND_ON, false);
        }
        else
        {
            soundButton.sprite = SoundOn;
            MyUtils.SetBool(MyConstants.SOUND_ON, true);
            SoundController._SC.PlayButtonTap();
        }
    }
}
