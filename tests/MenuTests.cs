/*
 * Checks the launch and the main menu. The splash writes first-run defaults through MyUtils and
 * hands over to Main after three seconds, and the menu reads back the saved high score and sound
 * state. The tests also cover the mode buttons and their skins, the sound toggle in the menu and
 * pause panel, and the store and share buttons. Output turns printed sounds, ads and opened links
 * into text that the asserts search.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SplashSavesTheDefaultsOnFirstLaunchThenLoadsMainAfterThreeSeconds()
    {
        Host.Load(0);
        // At 2.9 seconds the splash is still showing, and 0.2 seconds later Main is the active
        // scene.
        Host.Run(2.9f);
        Assert.Equal("Splash", Scene);
        Assert.True(MyUtils.GetBool(MyConstants.IS_LAUNCHED_FOR_FIRSTTIME));
        Assert.True(MyUtils.GetBool(MyConstants.SOUND_ON));
        Assert.Equal(0, MyUtils.GetInt(MyConstants.HIGHSCORE));
        Host.Run(0.2f);
        Assert.Equal("Main", Scene);
    }

    [Fact]
    public void MenuShowsTheSavedHighScoreAndSoundStateUnderABanner()
    {
        // With the first-launch flag already set, the splash keeps the stored high score of 12 and
        // sound off, as the assert on the high score confirms.
        MyUtils.SetBool(MyConstants.IS_LAUNCHED_FOR_FIRSTTIME, true);
        MyUtils.SetInt(MyConstants.HIGHSCORE, 12);
        MyUtils.SetBool(MyConstants.SOUND_ON, false);
        string output = ToMenu();
        Assert.Contains("Ad: banner at placement 0", output);
        Assert.Equal("12", Text("HighScore"));
        Assert.Equal("sound off", Find("Sound").GetComponent<Image>().sprite.name);
        Assert.Equal(12, MyUtils.GetInt(MyConstants.HIGHSCORE));
    }

    [Fact]
    public void ModeSwitchSetsTheModeSkinAndMenuSnakeAndHidesTheCurrentModeButton()
    {
        ToMenu();
        // Number mode is the default, so its button is hidden.
        Assert.Null(Find("NumberMode"));
        Click("CelebrationMode");
        // Celebration mode keeps gameMode at NUMBER and only sets the celebration flag.
        Assert.Equal(GameController.GAMEMODE.NUMBER, GameController.gameMode);
        Assert.Equal(GameController.CELEBRATIONMODE.YES, GameController.celebrationMode);
        Assert.All(Snake.BodyParts, part => Assert.Equal("colour 5", part.GetComponent<SpriteRenderer>().sprite.name));
        Assert.Equal("colour 5", Find("MenuSnake").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Null(Find("CelebrationMode"));
        Assert.NotNull(Find("NumberMode"));

        Click("Play");
        Click("Pause");
        Click("PauseQuit");
        Host.Run(0.2f);
        // The festive skin survives a round trip through play, pause and quit.
        Assert.Equal("colour 5", Find("MenuSnake").GetComponent<SpriteRenderer>().sprite.name);

        Click("ColorMode");
        Assert.Equal(GameController.GAMEMODE.COLOR, GameController.gameMode);
        // Colour mode clears the celebration flag and colorNo, and the menu snake shows "colour
        // 1".
        Assert.Equal(GameController.CELEBRATIONMODE.NO, GameController.celebrationMode);
        Assert.Equal(0, SnakeMovement.colorNo);
        Assert.Equal("colour 1", Find("MenuSnake").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Null(Find("ColorMode"));
        Assert.NotNull(Find("CelebrationMode"));
    }

    [Fact]
    public void SoundTurnsOffInTheMenuAndOnAgainInThePausePanel()
    {
        ToMenu();
        Assert.Contains("Sound: ButtonTap", Output(() => Click("Share")));
        Click("Sound");
        Assert.Equal("sound off", Find("Sound").GetComponent<Image>().sprite.name);
        // With sound off, a button tap prints nothing at all.
        Assert.Equal("", Output(() => Click("Share")));

        Click("Play");
        Click("Pause");
        Assert.Equal("sound off", Find("PauseSound").GetComponent<Image>().sprite.name);
        // The pause toggle turns sound on and saves it, and its own tap already plays.
        Assert.Contains("Sound: ButtonTap", Output(() => Click("PauseSound")));
        Assert.True(MyUtils.GetBool(MyConstants.SOUND_ON));
        Assert.Equal("sound on", Find("PauseSound").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void MoreGamesAndRateUsOpenTheStorePageAndShareTaps()
    {
        ToMenu();
        Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=", Output(() => Click("MoreGames")));
        Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=", Output(() => Click("RateUs")));
        // Share prints only the tap sound. Removing "\r" makes the compare independent of the line
        // ending.
        Assert.Equal("Sound: ButtonTap\n", Output(() => Click("Share")).Replace("\r", ""));
    }
}
