/*
 * Holds the run's shared state and drives the in-game flow: static mode and state fields that
 * other scripts read, the score, the snake speed, and the pause, quit and game-over panels. Score
 * changes raise the speed and unlock more spawners by message, while StartSpawning starts the base
 * spawners when the menu begins a run. Time.timeScale is the pause mechanism, so the quit and
 * pause paths use isPauseEnable to decide which one restores it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GameController : Singleton<GameController>
{
    public static GAMESTATE gameState;
    public static GAMEMODE gameMode;
    public static CELEBRATIONMODE celebrationMode;

    public float speed;
    public int lerpIndex;

    public int numberOfColors;

    // Ingame variables
    float ScreenHeight;
    public float ScreenWidth;
    public int score = 0;
    public Text scoreText;
    public bool isPauseEnable = false;

    [Header("Spawn Variables")]
    [Space(10)]
    public BombSpawn _bombSpawn;
    public MagnetSpawn _magnetSpawn;
    public SpinnersSpawn _spinnerSpawn;
    public SimpleBlock _simpleBox;
    public FoodSpawn _foodSpawn;
    public BlockSpawn _blockSpawn;
    public BoosterSpawn _boosterSpawn;
    public CelebrationBG _celebrationBG;

    public float spawnMinY;
    public Vector3 poolPosition = new Vector3();

    public int invincibleNumber;

    // Ingame Panels
    [Header("Game Panels")]
    [Space(10)]
    public GameObject GameoverPanel;
    public GameObject MainPanel;
    public GameObject PausePanel;
    public GameObject QuitPanel;
    public GameObject ContinueGamePopup;

    public static GameController instance;

    bool isQuit = false;

    private void Awake()
    {
        gameState = GAMESTATE.MAIN;
        instance = this;

        ScreenHeight = Camera.main.orthographicSize;
        // orthographicSize is half the view height, so width is the full height times the aspect
        // ratio; e.g. size 5 on a 1080x1920 screen gives 10 * 0.5625 = 5.625.
        ScreenWidth = Camera.main.orthographicSize * 2f * Screen.width / Screen.height;
    }

    private void Update()
    {
        // isQuit stops repeated Escape presses from reopening the panel and replaying the exit ad
        // until QuitButton resets it.
        if (Input.GetKeyDown(KeyCode.Escape) && !isQuit)
        {
            isQuit = true;
            SoundController._SC.PlayButtonTap();
            QuitPanel.SetActive(true);
            Time.timeScale = 0;
            AdsController.Instance.SHOW_GAME_EXIT_AD();
        }
    }

    public void QuitButton(int answer)
    {
        isQuit = false;
        if (answer == 0)
        {
            SoundController._SC.PlayButtonTap();
            QuitPanel.SetActive(false);
            // A quit dialog opened over the pause panel must leave time frozen, so time resumes
            // only when no pause is active.
            if (isPauseEnable == false) Time.timeScale = 1;
        }
        else
        {
            SoundController._SC.PlayQuit();
            Application.Quit();
            Time.timeScale = 1;
        }
    }

    public void IncreaseScore(int increaseBy = 1)
    {
        score = score + increaseBy;
        scoreText.text = score.ToString();

        // Increasing snake speed on score
        if (score % 30 == 0 && !SnakeMovement.instance.rocketMode && speed <= 5)
        {
            // Each exact multiple of 30 adds 0.5 up to a cap: at score 30 a speed of 4.5 becomes
            // 5.0, at 60 it becomes 5.5, then speed <= 5 fails. A larger increaseBy can jump past
            // a multiple, as from 28 to 31, and skip the step.
            speed = speed + 0.5f;
            lerpIndex++;
            SnakeMovement.instance.currSpeed = speed;
        }

        // Spawners unlock on exact scores, so each one starts only if the score lands on 10, 20 or
        // 40; SendMessage finds the method by name, so renaming it breaks this without an error.
        if (score == 10)
        {
            _spinnerSpawn.SendMessage("StartSpinnerSpawn");
        }
        else if (score == 20)
        {
            _bombSpawn.SendMessage("StartBombSpawn");
        }
        else if (score == 40) _magnetSpawn.SendMessage("StartMagnetSpawn");
    }

    public void StartSpawning()
    {
        _foodSpawn.SendMessage("StartSpawn");
        _simpleBox.SendMessage("StartSpawn");
        _blockSpawn.SendMessage("StartSpawn");
        _boosterSpawn.SendMessage("StartSpawn");

        if (celebrationMode == CELEBRATIONMODE.YES) _celebrationBG.SendMessage("StartSpawn");
    }

    public void GameOver()
    {
        BoostBar.instance.StopBar();
        gameState = GAMESTATE.GAMEOVER;
        GameoverPanel.SetActive(true);
    }

    public void ResumeGame()
    {
        ContinueGamePopup.SetActive(false);
        SnakeMovement.instance.Invoke("ContinueGame", .5f);
    }

    public void PauseGame()
    {
        SoundController._SC.PlayButtonTap();
        isPauseEnable = true;
        PausePanel.SetActive(true);
        Time.timeScale = 0;
        AdsController.Instance.SHOW_ON_PAUSE_AD();
    }

    public enum GAMEMODE
    {
        NUMBER,
        COLOR,
    }

    public enum GAMESTATE
    {
        MAIN,
        GAME,
        GAMEOVER,
    }

    public enum CELEBRATIONMODE
    {
        NO,
        YES,
    }

    // Slowing Snake speed to default
    float speedTo;
    public void DecreaseSpeed(float thisSpeed)
    {
        speedTo = thisSpeed;
        // Ticks every 0.1 s and lowers speed by 0.5 until it equals speedTo; e.g. going from 7 to
        // 5 takes four steps, and the fifth tick ends rocket mode and cancels every Invoke on this
        // component.
        InvokeRepeating("SlowSpeed", .1f, .1f);
    }

    void SlowSpeed()
    {
        if (speed != speedTo)
        {
            speed = speed - .5f;
            lerpIndex--;
        }
        else
        {
            SnakeMovement.instance.rocketMode = false;
            CancelInvoke();
        }
    }



    public bool IsPointerOverUIObject()
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        // True when any raycaster in the current EventSystem hits something under the mouse or
        // touch position.
        return results.Count > 0;
    }
}
