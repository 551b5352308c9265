/*
 * Runs the game-over screen each time its object is enabled. It shows the run's score, saves a new
 * high score, fades the panel in and may offer one extra life for a rewarded video, with a
 * five-second countdown. The new-high-score popup waits until that countdown ends so the two
 * popups don't overlap. A restart shows an ad and reloads the active scene, while a completed
 * video hides this panel and shows the continue popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameoverPanel : Singleton<GameoverPanel>
{
    public Text HighScore;
    public Text CurrentScore;

    public GameObject OneMoreLifePopup;
    public GameObject videoNotAvailablePopup;
    public GameObject continueGamePopup;
    public GameObject newHighScorePopup;

    public Text countdownText;

    public float videoCountDown = 5;
    bool isCountdown = false;
    bool isNewHighScore = false;

    void Start()
    {

    }

    void OnEnable()
    {
        // Reset on every enable, since the countdown in Update uses it up.
        videoCountDown = 5;
        CurrentScore.text = GameController.instance.score.ToString();
        int currHighScore = MyUtils.GetInt(MyConstants.HIGHSCORE);

        if (GameController.instance.score > currHighScore)
        {
            currHighScore = GameController.instance.score;
            MyUtils.SetInt(MyConstants.HIGHSCORE, currHighScore);
            isNewHighScore = true;
        }

        HighScore.text = currHighScore.ToString();
        // StartCoroutine runs Gameover_E up to its first yield at once, so isCountdown is already
        // decided when it is checked below.
        StartCoroutine(Gameover_E());

        if (!isCountdown && isNewHighScore)
        {
            Invoke("NewHighScore", .2f);
        }

    }

    void NewHighScore()
    {
        newHighScorePopup.SetActive(true);
        iTween.ScaleTo(newHighScorePopup, iTween.Hash("scale", Vector3.one, "time", .3f));
        isNewHighScore = false;
    }

    void Update()
    {
        if (isCountdown)
        {
            videoCountDown -= Time.deltaTime;
            // Shows whole seconds left, e.g. 4.4 remaining displays 4.
            countdownText.text = Mathf.RoundToInt(videoCountDown).ToString();
            if (videoCountDown <= 0)
            {
                isCountdown = false;
                OneMoreLifePopup.GetComponent<Image>().CrossFadeAlpha(0, .5f, true);
                OneMoreLifePopup.SetActive(false);
                countdownText.text = string.Empty;

                if (isNewHighScore)
                {
                    Invoke("NewHighScore", .2f);
                }
            }
        }
    }

    public void ReloadGame()
    {
        StartCoroutine("ShowAd");
        // Both delays start now and run side by side: the ad comes at 0.1 s and the reload at 0.5
        // s.
        StartCoroutine("LoadeScene");
    }

    IEnumerator ShowAd()
    {
        yield return new WaitForSeconds(.1f);
        AdsController.Instance.SHOW_SELECTION_AD();
        AdsController.Instance.HIDE_ADMOB_BANNER();
    }

    IEnumerator LoadeScene()
    {
        yield return new WaitForSeconds(.5f);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    IEnumerator Gameover_E()
    {
        // The extra life is offered at most once per run, and only for scores above 30:
        // CONTINUE_GAME is set here and cleared when the main menu is enabled.
        if (!MyUtils.GetBool(MyConstants.CONTINUE_GAME) && GameController.instance.score > 30)
        {
            MyUtils.SetBool(MyConstants.CONTINUE_GAME, true);
            OneMoreLifePopup.SetActive(true);
            isCountdown = true;
        }
        else
        {
            OneMoreLifePopup.SetActive(false);
        }

        // Ten steps of 0.1 alpha, 0.08 s apart, add 1.0 to the group's alpha over about 0.8 s.
        for (int i = 0; i <= 9; i++)
        {
            GetComponent<CanvasGroup>().alpha = GetComponent<CanvasGroup>().alpha + .1f;
            yield return new WaitForSeconds(.08f);
        }
    }

    public void RewadedVideoSucess()
    {
        // Placement 1 is the same index that SHOW_REWARDED_VIDEO_AD shows.
        if (ConsoliAds.Instance.IsRewardedVideoAvailable(1))
        {
            OneMoreLifePopup.SetActive(false);
            AdsController.Instance.SHOW_REWARDED_VIDEO_AD();
        }
        else 
        {
            OneMoreLifePopup.SetActive(false);
            videoNotAvailablePopup.SetActive(true);
        }
    }

    public void RewardedVideoComplete()
    {
        continueGamePopup.SetActive(true);
        gameObject.SetActive(false);
    }

    public void OkButton()
    {
        SoundController._SC.PlayButtonTap();
        videoNotAvailablePopup.SetActive(false);
    }

   

}
