/*
 * Checks the play field by starting a game through the GameTest helpers and moving spawned items
 * into the head's path with Ahead. It then advances frames with Host.Run or RunUntil and asserts
 * on the snake's parts, the score, the speed and named UI objects. ScoreTo crosses the spawn and
 * speed thresholds by calling IncreaseScore, as points earned in play would. Output captures
 * printed lines, so a sound shows up as text such as "Sound: BombBlast".
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FieldTests : GameTest
{
    /// <summary>
    /// A spawner holds several children, and the live one is the first whose Collider2D is enabled.
    /// First throws if no child is enabled.
    /// </summary>
    static GameObject Active(string spawner) => Children(spawner).First(go => go.GetComponent<Collider2D>().enabled);

    /// <summary>
    /// Adds one point per call, so every threshold on the way fires in order. A target at or below
    /// the current score adds nothing.
    /// </summary>
    static void ScoreTo(int score)
    {
        while (Game.score < score) Game.IncreaseScore();
    }

    [Fact]
    public void ABarStopsTheSnakeWhileTouched()
    {
        Play();
        Host.Run(0.1f);
        // A box with all four bars up, put so that its outer bar hangs in the head's lane.
        Blocks box = Children("SimpleBlockSpawn")[0].transform.GetChild(0).GetComponent<Blocks>();
        box.EnableBars(4);
        // The parent of the box is moved, so the whole spawned group shifts: 2.5 units above the
        // head and one and a half lane widths (ScreenWidth / 5 each) to its left.
        box.transform.parent.position = Head.position + new Vector3(-1.5f * Game.ScreenWidth / 5, 2.5f, 0);
        // RunUntil with 1 second runs at most 60 frames.
        Assert.True(RunUntil(() => Snake.isBarCollided, 1));
        float y = Head.localPosition.y;
        Host.Run(0.5f);
        // While the bar holds the snake, the head's local height does not change.
        Assert.Equal(y, Head.localPosition.y);
        // Moving the pointer half a unit right takes the head out of the bar's lane, so the flag
        // clears and the climb resumes.
        Steer(Head.position.x + 0.5f);
        Host.Run(0.3f);
        Assert.False(Snake.isBarCollided);
        Assert.True(Head.localPosition.y > y);
    }

    [Fact]
    public void FoodAddsItsCountInNumberModeAndOneSegmentInItsColourInColourMode()
    {
        Play();
        Host.Run(0.1f);
        Food food = Ahead(Active("FoodSpawn")).GetComponent<Food>();
        int parts = Snake.BodyParts.Count;
        // The food counts as eaten once its SpriteRenderer is disabled.
        Assert.True(RunUntil(() => !food.GetComponent<SpriteRenderer>().enabled, 1));
        Assert.Equal(parts + food.numberIndex, Snake.BodyParts.Count);
        // The length label leaves out the head: with 8 parts it reads "7".
        Assert.Equal((Snake.BodyParts.Count - 1).ToString(), Snake.SnakeLength.text);

    }

    [Fact]
    public void InColourModeFoodAddsOneSegmentAndTheHeadTakesItsColour()
    {
        ToMenu();
        Click("ColorMode");
        Click("Play");
        Host.Run(0.1f);
        // The food must differ from the snake's current colour, or the head's change to
        // food.colorIndex could not be seen.
        Food food = Ahead(Children("FoodSpawn").First(f => f.GetComponent<Collider2D>().enabled && f.GetComponent<Food>().colorIndex != SnakeMovement.colorNo)).GetComponent<Food>();
        int parts = Snake.BodyParts.Count;
        Assert.True(RunUntil(() => !food.GetComponent<SpriteRenderer>().enabled, 1));
        Assert.Equal(parts + 1, Snake.BodyParts.Count);
        Assert.Equal(food.colorIndex, Head.GetComponent<BodyPart>().colorIndex);
        Assert.Equal(food.GetComponent<SpriteRenderer>().sprite, Head.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void SpinnersComeAtScoreTen()
    {
        Play();
        ScoreTo(9);
        Assert.Empty(Children("SpinnersSpawn"));
        Game.IncreaseScore();
        GameObject[] spinners = Children("SpinnersSpawn");
        Assert.Equal(3, spinners.Length);
        // At least one spinner must lie between spawnMinY + 1 and spawnMinY + 29.
        Assert.Contains(spinners, s => s.transform.position.y >= Game.spawnMinY + 1 && s.transform.position.y <= Game.spawnMinY + 29);
        Assert.All(spinners, s => Assert.Equal("Spinner", s.tag));
    }

    [Fact]
    public void BombsComeAtScoreTwentyAndTakeFiveSegments()
    {
        Play();
        ScoreTo(19);
        Assert.Empty(Children("BombSpawn"));
        Game.IncreaseScore();
        Assert.Equal(3, Children("BombSpawn").Length);
        Assert.Equal("bomb", Active("BombSpawn").GetComponent<SpriteRenderer>().sprite.name);
        // Three extra parts let the snake survive the five-segment cost and end with 3 parts,
        // whose label reads "2".
        for (int i = 0; i < 3; i++) Snake.AddBodyPart();
        string sound = Output(() =>
        {
            Ahead(Active("BombSpawn"));
            Host.Run(0.4f);
        });
        Assert.Contains("Sound: BombBlast", sound);
        Assert.Equal(3, Snake.BodyParts.Count);
        Assert.Equal("2", Snake.SnakeLength.text);
        // After the cut, the front part still carries the Head tag and play goes on.
        Assert.Equal("Head", Head.tag);
        Assert.Equal(GameController.GAMESTATE.GAME, GameController.gameState);
    }

    [Fact]
    public void ABombEndsTheGameWhenTheSnakeHasFiveSegmentsOrFewer()
    {
        Play();
        // No parts are added here, so the bomb hits the snake at its starting length and ends the
        // run.
        ScoreTo(20);
        Ahead(Active("BombSpawn"));
        Host.Run(0.4f);
        Assert.Equal(GameController.GAMESTATE.GAMEOVER, GameController.gameState);
        // At game over every part is deactivated, not removed.
        Assert.All(Snake.BodyParts, part => Assert.False(part.gameObject.activeSelf));
        Assert.NotNull(Find("GameoverPanel"));
    }

    [Fact]
    public void AMagnetFromScoreFortyDrawsFoodInWithTheBoostBar()
    {
        Play();
        ScoreTo(39);
        Assert.Empty(Children("MagnetSpawn"));
        Game.IncreaseScore();
        Ahead(Active("MagnetSpawn"));
        Host.Run(0.4f);
        Assert.True(Snake.magnetMode);
        Assert.NotNull(Find("MagnetIcon"));
        Food food = Children("FoodSpawn").First(f => f.GetComponent<Collider2D>().enabled).GetComponent<Food>();
        // The food sits 2 units right and 1.5 up, off the head's straight path, so it can only be
        // eaten within the second if the magnet pulls it in.
        food.transform.position = Head.position + new Vector3(2, 1.5f, 0);
        int parts = Snake.BodyParts.Count;
        Assert.True(RunUntil(() => !food.GetComponent<SpriteRenderer>().enabled, 1));
        Assert.True(Snake.BodyParts.Count > parts);
        // While the magnet runs, the boost bar is partly filled.
        Assert.InRange(Find("BarFill").GetComponent<UnityEngine.UI.Image>().fillAmount, 0.01f, 0.99f);
        Assert.True(RunUntil(() => !Snake.magnetMode, 5));
        Assert.Null(Find("Boost"));
    }

    [Fact]
    public void ABoosterRunBreaksBlocksForTheirCountThenSlowsBack()
    {
        Play();
        // The first booster child is used whether or not its collider is enabled.
        Ahead(Children("BoosterSpawn")[0]);
        Host.Run(0.4f);
        Assert.True(Snake.rocketMode);
        // The boost sets speed 5 and lerpIndex 4. Both return to 3 and 0 when it ends.
        Assert.Equal(5, Game.speed);
        Assert.Equal(4, Game.lerpIndex);
        Assert.NotNull(Find("RocketIcon"));
        Assert.True(RunUntil(() => Head.localPosition.y > 9));
        // This is the middle one of the five blocks in the row at local height 10.
        Blocks block = Row(10)[2];
        int count = block.numberIndex, parts = Snake.BodyParts.Count, score = Game.score;
        Assert.True(RunUntil(() => !block.GetComponent<SpriteRenderer>().enabled, 3));
        Assert.Equal(score + count, Game.score);
        // Breaking a block under the boost adds its count to the score and costs no parts.
        Assert.Equal(parts, Snake.BodyParts.Count);

        Assert.True(RunUntil(() => !Snake.rocketMode, 5));
        Assert.Equal(3, Game.speed);
        Assert.Equal(0, Game.lerpIndex);
        Assert.Null(Find("Boost"));
    }

    [Fact]
    public void SpeedRisesEveryThirtyPoints()
    {
        Play();
        ScoreTo(29);
        Assert.Equal(3, Game.speed);
        Game.IncreaseScore();
        // At 30 points the speed steps from 3 to 3.5 and lerpIndex goes to 1. The snake's
        // currSpeed follows.
        Assert.Equal(3.5f, Game.speed);
        Assert.Equal(1, Game.lerpIndex);
        Assert.Equal(3.5f, Snake.currSpeed);
        Assert.Equal("30", Find("ScoreText").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void CelebrationModeUsesFestivePrefabsAndSpritesAndSideDecorations()
    {
        ToMenu();
        Click("CelebrationMode");
        Click("Play");
        Host.Run(0.2f);
        Assert.All(Children("BlockSpawn"), row => Assert.Equal("FestiveBlockRow(Clone)", row.name));
        Assert.All(Children("SimpleBlockSpawn"), box => Assert.Equal("FestiveSimpleBox(Clone)", box.name));
        Assert.All(Children("FoodSpawn"), food => Assert.Equal("FestiveFood(Clone)", food.name));
        Assert.Contains(Children("FoodSpawn"), food => food.GetComponent<SpriteRenderer>().sprite.name == "colour 5");
        GameObject[] decorations = Children("CelebrationBG");
        // Ten side decorations spawn, and some stand at x = ±1.6.
        Assert.Equal(10, decorations.Length);
        Assert.Contains(decorations, d => System.Math.Abs(d.transform.position.x) == 1.6f);
        // A score of 40 crosses both the bomb threshold at 20 and the magnet threshold at 40, so
        // both festive sprites can be checked.
        ScoreTo(40);
        Assert.Equal("festive bomb", Active("BombSpawn").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("festive magnet", Active("MagnetSpawn").GetComponent<SpriteRenderer>().sprite.name);
    }
}
