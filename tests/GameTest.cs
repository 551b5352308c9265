using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean engine world and clean PlayerPrefs, with the example's scenes and a
/// fixed seed, and drives the game as a player would.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        UnityEngine.Random.InitState(7);
        GameController.gameMode = GameController.GAMEMODE.NUMBER;
        GameController.celebrationMode = GameController.CELEBRATIONMODE.NO;
        SnakeMovement.colorNo = 0;
        ConsoliAds.rewardedVideoAvailable = true;
        GSSInAppPurchases.answerPaid = false;
        Scenes.Register();
    }

    protected static SnakeMovement Snake => SnakeMovement.instance;
    protected static GameController Game => GameController.instance;
    protected static Transform Head => Snake.BodyParts[0];

    /// <summary>Launches the game and waits for the splash to hand over to the menu.</summary>
    protected static string ToMenu() => Output(() => { Host.Load(0); Host.Run(3.1f); });

    protected static void Play()
    {
        ToMenu();
        Assert.True(Click("Play"));
    }

    protected static GameObject Find(string name) => Host.Objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);

    protected static bool Click(string name)
    {
        GameObject go = Find(name);
        return go != null && go.GetComponent<Button>().Press();
    }

    protected static string Text(string name) => Find(name).GetComponent<Text>().text;

    protected static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>Holds the pointer over the lane at world x.</summary>
    protected static void Steer(float x) => Host.SetPointer(Camera.main.WorldToScreenPoint(new Vector3(x, 0, 0)).x, 960, true);

    /// <summary>The five blocks of the spawned row at height y.</summary>
    protected static Blocks[] Row(float y)
    {
        Transform spawn = Find("BlockSpawn").transform;
        for (int i = 0; i < spawn.childCount; i++)
        {
            Transform row = spawn.GetChild(i);
            if (row.localPosition.y == y) return Enumerable.Range(0, 5).Select(b => row.GetChild(b).GetComponent<Blocks>()).ToArray();
        }
        return null;
    }

    protected static GameObject[] Children(string spawner)
    {
        Transform spawn = Find(spawner).transform;
        return Enumerable.Range(0, spawn.childCount).Select(i => spawn.GetChild(i).gameObject).ToArray();
    }

    /// <summary>Puts a spawned item in the head's path, just ahead of it.</summary>
    protected static GameObject Ahead(GameObject item)
    {
        item.transform.position = Head.position + new Vector3(0, 1, 0);
        return item;
    }

    /// <summary>Strips the snake to its head and runs it into the rightmost block until the game ends.</summary>
    protected static void LoseWithHeadAlone()
    {
        Steer(2.25f);
        while (Snake.BodyParts.Count > 1)
        {
            UnityEngine.Object.Destroy(Snake.BodyParts[1].gameObject);
            Snake.BodyParts.RemoveAt(1);
        }
        Assert.True(RunUntil(() => GameController.gameState == GameController.GAMESTATE.GAMEOVER));
        Host.SetPointer(0, 0, false);
    }

    /// <summary>Runs frames until the condition holds, at most the given seconds.</summary>
    protected static bool RunUntil(Func<bool> condition, float seconds = 20)
    {
        for (int i = 0; i < seconds * 60 && !condition(); i++) Host.Step();
        return condition();
    }

    /// <summary>What the game printed while the action ran: sounds, ads, logs, store pages.</summary>
    protected static string Output(Action action)
    {
        TextWriter before = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(before); }
        return output.ToString();
    }
}
