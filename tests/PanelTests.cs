/*
 * Checks the panels and popups over play: pause, the two quit popups, game over with its one-time
 * continue offer, remove-ads, screen anchors with the camera viewport, and the Tapjoy scene hooks.
 * A Time.timeScale of 0 marks frozen play. LoseWithHeadAlone forces a game over, and the GameTest
 * defaults for a video being available and a purchase being unpaid are overridden here to reach
 * the other branches.
 */
using System.Linq;
using TapjoyUnity;
using TapjoyUnity.Internal;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PanelTests : GameTest
{
    [Fact]
    public void PauseFreezesTheGameWithTheAdResumeGoesOnAndQuitGoesBackToTheMenu()
    {
        Play();
        Host.Run(0.5f);
        // Pausing shows the interstitial at placement 3 and sets timeScale to 0, so the head stays
        // still for the next half second.
        Assert.Contains("Ad: interstitial at placement 3", Output(() => Click("Pause")));
        Assert.Equal(0, Time.timeScale);
        float y = Head.localPosition.y;
        Host.Run(0.5f);
        Assert.Equal(y, Head.localPosition.y);

        Click("Resume");
        Assert.Null(Find("PausePanel"));
        Host.Run(0.2f);
        // After Resume the head climbs again.
        Assert.True(Head.localPosition.y > y);

        Click("Pause");
        string output = Output(() =>
        {
            Click("PauseQuit");
            Host.Run(0.2f);
        });
        // Quitting from pause hides the banner, restores timeScale to 1, returns to the MAIN state
        // and puts the head back at local height 0.
        Assert.Contains("Ad: banner hidden", output);
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Find("MainMenu"));
        Assert.Equal(GameController.GAMESTATE.MAIN, GameController.gameState);
        Assert.Equal(0, Head.localPosition.y);
    }

    [Fact]
    public void EscapeOpensTheQuitPopupWithTheExitAdNoGoesOnAndYesQuits()
    {
        Play();
        string output = Output(() =>
        {
            Host.PressKey(KeyCode.Escape);
            // The key press is read only on the next frame, so one Step is needed.
            Host.Step();
        });
        Assert.Contains("Ad: interstitial at placement 4", output);
        Assert.NotNull(Find("QuitPanel"));
        Assert.Equal(0, Time.timeScale);
        Click("No");
        Assert.Null(Find("QuitPanel"));
        // No closes the popup and unfreezes time.
        Assert.Equal(1, Time.timeScale);
        Host.PressKey(KeyCode.Escape);
        Host.Step();
        Assert.Contains("Sound: QuitSound", Output(() => Click("Yes")));
        // Yes plays the quit sound and ends the application.
        Assert.True(Host.quit);
    }

    [Fact]
    public void TheMenuQuitButtonAsksFirst()
    {
        ToMenu();
        Assert.Contains("Ad: interstitial at placement 4", Output(() => Click("Quit")));
        Assert.Equal(0, Time.timeScale);
        // The menu's popup uses its own names, QuitPopup, QuitNo and QuitYes, but shows the same
        // exit ad at placement 4.
        Click("QuitNo");
        Assert.Null(Find("QuitPopup"));
        Assert.Equal(1, Time.timeScale);
        Click("Quit");
        Click("QuitYes");
        Assert.True(Host.quit);
    }

    [Fact]
    public void TheQuitPopupOverThePausePanelKeepsTimeFrozen()
    {
        Play();
        Click("Pause");
        Host.PressKey(KeyCode.Escape);
        Host.Step();
        Click("No");
        // When the popup is closed over the pause panel, time stays frozen. Only Resume sets
        // timeScale back to 1.
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Find("PausePanel"));
        Click("Resume");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void GameOverShowsTheScoresSavesAndAnnouncesANewHighScoreAndRestarts()
    {
        Play();
        LoseWithHeadAlone();
        Assert.Equal("1", Text("CurrentScore"));
        Assert.Equal("1", Text("BestScore"));
        // With fresh PlayerPrefs a score of 1 is already the best, so it is shown and saved.
        Assert.Equal(1, MyUtils.GetInt(MyConstants.HIGHSCORE));
        // One point is at or below 30, so no continue is offered.
        Assert.Null(Find("OneMoreLifePopup"));
        Host.Run(0.9f);
        // After 0.9 seconds the panel has faded in to alpha 1 (to three decimal places) and the
        // new-high-score popup has reached full scale.
        Assert.Equal(1, Find("GameoverPanel").GetComponent<CanvasGroup>().alpha, 3);
        Assert.Equal(Vector3.one, Find("NewHighScorePopup").transform.localScale);

        string output = Output(() =>
        {
            Click("Restart");
            Host.Run(0.6f);
        });
        // Restarting shows the interstitial at placement 2 and returns to a menu that shows the
        // new high score.
        Assert.Contains("Ad: interstitial at placement 2", output);
        Assert.NotNull(Find("MainMenu"));
        Assert.Equal("1", Text("HighScore"));
    }

    [Fact]
    public void AboveThirtyPointsTheRewardedVideoBuysOneContinueAndTheSnakeComesBackInvincible()
    {
        Play();
        while (Game.score < 31) Game.IncreaseScore();
        LoseWithHeadAlone();
        Assert.NotNull(Find("OneMoreLifePopup"));
        Assert.Equal("5", Text("Countdown"));
        Host.Run(1);
        // The countdown starts at 5 and drops one step per second.
        Assert.Equal("4", Text("Countdown"));

        // Watching plays the rewarded video at placement 1 and takes the game over panel away.
        Assert.Contains("Ad: rewarded video at placement 1", Output(() => Click("Watch")));
        Assert.Null(Find("GameoverPanel"));
        Click("Continue");
        Host.Run(0.6f);
        Assert.Equal(GameController.GAMESTATE.GAME, GameController.gameState);
        // The continue restores the snake to initialAmount parts, all active and led by a
        // Head-tagged part.
        Assert.Equal(Snake.initialAmount, Snake.BodyParts.Count);
        Assert.All(Snake.BodyParts, part => Assert.True(part.gameObject.activeSelf));
        Assert.Equal("Head", Head.tag);
        Assert.True(Snake.isInvincible);
        // Invincibility wears off within four seconds.
        Assert.True(RunUntil(() => !Snake.isInvincible, 4));

        // Once a run: the next game over offers no continue.
        LoseWithHeadAlone();
        Assert.Null(Find("OneMoreLifePopup"));
        // The countdown object is gone as well.
        Assert.Null(Find("Countdown"));
    }

    [Fact]
    public void WithoutAVideoTheNotAvailablePopupShowsAndOkClosesIt()
    {
        // With no video available, Watch shows the not-available popup, and OK leaves neither that
        // popup nor the continue popup open.
        ConsoliAds.rewardedVideoAvailable = false;
        Play();
        while (Game.score < 31) Game.IncreaseScore();
        LoseWithHeadAlone();
        Click("Watch");
        Assert.Null(Find("OneMoreLifePopup"));
        Assert.NotNull(Find("VideoNotAvailablePopup"));
        Click("OK");
        Assert.Null(Find("VideoNotAvailablePopup"));
        Assert.Null(Find("ContinueGamePopup"));
    }

    [Fact]
    public void ThirtyPointsOrFewerOfferNoContinue()
    {
        Play();
        while (Game.score < 30) Game.IncreaseScore();
        Host.Run(0.1f);
        // The snake is at its starting length, so this bomb ends the run at exactly 30 points.
        Ahead(Children("BombSpawn").First(bomb => bomb.GetComponent<Collider2D>().enabled));
        Assert.True(RunUntil(() => GameController.gameState == GameController.GAMESTATE.GAMEOVER, 1));
        Assert.Equal(30, Game.score);
        Assert.Null(Find("OneMoreLifePopup"));
        // At exactly 30 points no continue is offered, and CONTINUE_GAME stays false.
        Assert.False(MyUtils.GetBool(MyConstants.CONTINUE_GAME));
    }

    [Fact]
    public void RemoveAdsIsCancelledUnpaidAndOncePaidHidesTheButtonAndSkipsEveryAd()
    {
        ToMenu();
        // An unpaid answer prints the cancel message and leaves IS_INAPP false and the button in
        // place.
        Assert.Contains("Purchase Cancelled with SKU::", Output(() => Click("RemoveAds")));
        Assert.False(MyUtils.GetBool(MyConstants.IS_INAPP));
        Assert.NotNull(Find("RemoveAds"));

        GSSInAppPurchases.answerPaid = true;
        Assert.Contains("Purchase Success with SKU::", Output(() => Click("RemoveAds")));
        Assert.True(MyUtils.GetBool(MyConstants.IS_INAPP));
        Assert.Null(Find("RemoveAds"));
        AdsController ads = AdsController.Instance;
        // Once paid, no ad method and no pause prints any "Ad:" line.
        Assert.DoesNotContain("Ad:", Output(() =>
        {
            ads.SHOW_MAIN_MENU_AD();
            ads.SHOW_SELECTION_AD();
            ads.SHOW_REWARDED_VIDEO_AD();
            ads.SHOW_ON_PAUSE_AD();
            ads.SHOW_GAME_EXIT_AD();
            ads.HIDE_ADMOB_BANNER();
            Click("Pause");
        }));
    }

    [Fact]
    public void AnchorsPinToScreenPointsAndTheViewportBoxesAndBackgroundFollow()
    {
        ToMenu();
        Transform corner = Find("BottomRight").transform;
        // BottomRight is pinned to the viewport's bottom-right corner at depth 10, and the UI
        // camera fills the screen.
        Assert.Equal(Camera.main.ViewportToWorldPoint(new Vector3(1, 0, 10)), corner.position);
        Assert.Equal(new Rect(0, 0, 1, 1), Find("UI Camera").GetComponent<Camera>().rect);

        corner.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 10));
        Host.Step();
        // With the corner dragged to the centre, the next frame shrinks the UI camera to the
        // top-left quarter, rect (0, 0.5, 0.5, 0.5), with an orthographicSize of 2.5.
        Assert.Equal(new Rect(0, 0.5f, 0.5f, 0.5f), Find("UI Camera").GetComponent<Camera>().rect);
        Assert.Equal(2.5f, Find("UI Camera").GetComponent<Camera>().orthographicSize, 3);
        // Pressing R pins the anchor back to its corner.
        Host.PressKey(KeyCode.R);
        Host.Step();
        Assert.Equal(Camera.main.ViewportToWorldPoint(new Vector3(1, 0, 10)), corner.position);

        Click("Play");
        Host.Run(0.1f);
        // Block rows are scaled to one lane width, ScreenWidth / 5.
        Assert.Equal(Vector3.one * (Game.ScreenWidth / 5), Children("BlockSpawn")[0].transform.localScale);
        Transform tile = Find("Background").transform;
        tile.position = new Vector3(0, -10.5f, 1);
        Host.Step();
        // A background tile below -10 jumps up 20 units, from -10.5 to 9.5, on the next frame.
        Assert.Equal(9.5f, tile.position.y, 3);
    }

    [Fact]
    public void TapjoyGetsTheSceneEventsAndHelpersOnce()
    {
        string output = ToMenu();
        // The splash's scene-loaded event is logged exactly once, so the handler is registered
        // only once.
        Assert.Single(output.Split('\n'), line => line.StartsWith("Tapjoy: scene loaded Splash"));
        Assert.Contains("Tapjoy: scene loaded Main (mode 0)", output);
        Assert.Contains("Tapjoy: active scene Main (1)", output);
        Assert.Equal(1, UnityDependency.sceneCount());
        Assert.Equal("Main", UnityDependency.GetActiveScene().name);
        Assert.Equal(1, UnityDependency.GetSceneAt(0).buildIndex);
        Assert.Equal("{\"x\":1,\"y\":2}", UnityDependency.ToJson(new Vector2(1, 2)));
        // The sample callbacks give an empty user id.
        Assert.Equal("", new TapjoyCallbacksSample().GetFyberUserId());
    }
}
