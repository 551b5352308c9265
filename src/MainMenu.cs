/*
 * Runs the main menu: it picks the game mode before a run, toggles sound, shows the saved high
 * score, and starts a run by fading itself out and telling GameController and SnakeMovement to
 * begin. The selected mode's button is kept hidden and tracked in activeMode, so switching shows
 * the old button and hides the new one. The quit popup freezes time and shows the exit ad until
 * the player answers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : Singleton<MainMenu>
{
    public GameObject numberMode;
    public GameObject colorMode;
    public GameObject celebrationMode;
    GameObject activeMode;

    public GameObject inAppGO;

    public Image soundButton;
    public Sprite SoundOn;
    public Sprite SoundOff;

    public GameObject gradientBG;
    public Text highScore;

    public GameObject quitPopup;

    public SnakeAnimationSplash _snakeSplash;
    void Start()
    {
        // Players who bought ad removal get no banner and no purchase button.
        if (!MyUtils.GetBool(MyConstants.IS_INAPP))
        {
            AdsController.Instance.SHOW_MAIN_MENU_AD();
        }
        else
        {
            inAppGO.SetActive(false);
        }
    }

    void OnEnable()
    {
        // Clearing this lets the next game-over screen offer its extra life again.
        MyUtils.SetBool(MyConstants.CONTINUE_GAME, false);
        if (GameController.gameMode == GameController.GAMEMODE.NUMBER)
        {
            // NUMBER with celebration on is the celebration mode, so its button is hidden instead
            // of the number button.
            if (GameController.celebrationMode == GameController.CELEBRATIONMODE.YES)
            {
                celebrationMode.SetActive(false);
                activeMode = celebrationMode;
            }
            else
            {
                numberMode.SetActive(false);
                activeMode = numberMode;
            }
        }
        else
        {
            colorMode.SetActive(false);
            activeMode = colorMode;
        }

        if (MyUtils.GetBool(MyConstants.SOUND_ON)) soundButton.sprite = SoundOn;
        else soundButton.sprite = SoundOff;

        highScore.text = MyUtils.GetInt(MyConstants.HIGHSCORE).ToString();
        // A zero-time fade makes the gradient transparent at once, so StartGame can fade it in.
        iTween.FadeTo(gradientBG, iTween.Hash("alpha", 0, "time", 0, "islocal", true, "includechildren", false));

    }

    public void SwitchMode(int modeNo)
    {
        // Falls back to the number button if no mode has been recorded yet.
        if (activeMode == null) activeMode = numberMode;
        activeMode.SetActive(true);

        // 0 is number, 1 is color, and 2 is number with celebration and skin 4; any other value
        // hides the same button again and only refreshes the snake color.
        if (modeNo == 0)
        {
            GameController.gameMode = GameController.GAMEMODE.NUMBER;
            GameController.celebrationMode = GameController.CELEBRATIONMODE.NO;
            activeMode = numberMode;
            SnakeMovement.instance.ChangeSkin(0);
        }

        if (modeNo == 1)
        {
            GameController.gameMode = GameController.GAMEMODE.COLOR;
            GameController.celebrationMode = GameController.CELEBRATIONMODE.NO;
            activeMode = colorMode;
            SnakeMovement.instance.ChangeSkin(0);
        }

        if (modeNo == 2)
        {
            GameController.gameMode = GameController.GAMEMODE.NUMBER;
            GameController.celebrationMode = GameController.CELEBRATIONMODE.YES;
            activeMode = celebrationMode;

            SnakeMovement.instance.ChangeSkin(4);
        }

        activeMode.SetActive(false);
        _snakeSplash.ChangeSnakeColor();
    }

    // Button Bindings
    public void StartGame()
    {
        gradientBG.GetComponent<SpriteRenderer>().enabled = true;
        iTween.FadeTo(gradientBG, iTween.Hash("alpha", 1, "time", .5f, "islocal", true, "includechildren", false));
        gradientBG.GetComponent<TweenPosition>().enabled = true;

        // Spawning and the snake start only while the state is MAIN; the gradient effects above
        // run either way.
        if (GameController.gameState == GameController.GAMESTATE.MAIN)
        {
            StartCoroutine(StartGame_E());
            GameController.instance.StartSpawning();
            SnakeMovement.instance.StartGame();
        }
    }

    IEnumerator StartGame_E()
    {
        // Ten steps of 0.1 alpha, 0.01 s apart, then the menu is disabled, so enabling it again
        // runs OnEnable again.
        for (int i = 0; i <= 9; i++)
        {
            GetComponent<CanvasGroup>().alpha = GetComponent<CanvasGroup>().alpha - .1f;
            yield return new WaitForSeconds(0.01f);
        }
        gameObject.SetActive(false);
    }

    public void QuitGame()
    {
        SoundController._SC.PlayButtonTap();
        quitPopup.SetActive(true);
        Time.timeScale = 0;
        AdsController.Instance.SHOW_GAME_EXIT_AD();
    }

    public void QuitButton(int answer)
    {
        if (answer == 0)
        {
            SoundController._SC.PlayButtonTap();
            quitPopup.SetActive(false);
            // Time is restored here without a check, unlike GameController.QuitButton, which
            // checks isPauseEnable.
            Time.timeScale = 1;
        }
        else
        {
            SoundController._SC.PlayQuit();
            Application.Quit();
        }
    }

    public void MoreGames()
    {
        SoundController._SC.PlayButtonTap();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.welteren.games.snake.color");
    }

    public void RateUs()
    {
        SoundController._SC.PlayButtonTap();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.welteren.games.snake.color");
    }

    public void Share()
    {
        SoundController._SC.PlayButtonTap();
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
            // The tap sound plays only after sound is turned on, since PlayButtonTap checks
            // SOUND_ON.
            SoundController._SC.PlayButtonTap();
        }
    }
}
