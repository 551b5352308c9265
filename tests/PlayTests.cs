/*
 * Drives whole runs of the game through a simulated host, then checks game state, spawned objects,
 * snake segments, score, labels and block sprites. Each test starts with Play() or goes through
 * the menu. It then advances time with Host.Run, Host.Step or RunUntil, which returns whether its
 * condition came true. It reads the row of blocks at a given height through Row and moves the head
 * with Steer or Host.SetPointer. Some tests set GameController fields such as invincibleNumber
 * before rows spawn, so the spawned block values follow those fields.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
    [Fact]
    public void PlayFadesTheMenuOutStartsTheSpawnersAndTheSnakeRuns()
    {
        Play();
        Assert.Equal(GameController.GAMESTATE.GAME, GameController.gameState);
        Host.Run(0.5f);
        Assert.Null(Find("MainMenu"));
        Assert.Equal(24, Children("FoodSpawn").Length);
        Assert.Equal(3, Children("BlockSpawn").Length);
        Assert.Equal(10, Children("SimpleBlockSpawn").Length);
        Assert.Equal(3, Children("BoosterSpawn").Length);
        Assert.InRange(Head.localPosition.y, 1.3f, 1.6f);
    }

    [Fact]
    public void ThePointerSteersTheHeadInsideThePlayWidthAndTheBodyAndCameraFollow()
    {
        Play();
        // A pointer this far right pushes the head to the edge of the play width, so its x is held
        // at half of ScreenWidth.
        Host.SetPointer(1080, 960, true);
        Host.Run(0.4f);
        Assert.Equal(Game.ScreenWidth / 2, Head.localPosition.x, 3);
        Assert.True(Snake.BodyParts[1].localPosition.x > 2);
        // The first body segment trails the head by exactly 0.5 in y while it follows the head
        // sideways.
        Assert.Equal(Head.localPosition.y - 0.5f, Snake.BodyParts[1].localPosition.y, 3);
        Assert.InRange(Camera.main.transform.position.y - Head.position.y, 2, 3.2f);

        // Over the pause button the pointer does not steer.
        Host.SetPointer(1000, 1850, true);
        Host.Step();
        Assert.Equal(Game.ScreenWidth / 2, Head.localPosition.x, 3);
    }

    [Fact]
    public void ANumberBlockCostsASegmentAndAPointAHitAndBreaksAtZero()
    {
        Play();
        Assert.True(RunUntil(() => Row(10) != null));
        // A block showing 2 needs two hits, so the test can check both the in-between state and
        // the break.
        Blocks block = Row(10).First(b => b.numberIndex == 2);
        Steer(block.transform.position.x);
        Assert.True(RunUntil(() => Head.localPosition.y > 9));
        // Taken just before contact so that each hit's cost can be counted from here.
        int parts = Snake.BodyParts.Count, score = Game.score;

        Assert.True(RunUntil(() => block.numberIndex == 1, 2));
        Assert.Equal("1", block.blockCount.text);
        Assert.Equal("number block 1", block.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(parts - 1, Snake.BodyParts.Count);

        Assert.True(RunUntil(() => block.numberIndex == 0, 2));
        Assert.False(block.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal("", block.blockCount.text);
        Assert.Equal(parts - 2, Snake.BodyParts.Count);
        // Each hit scores one point, so two hits add 2.
        Assert.Equal(score + 2, Game.score);
        // The label shows the segment count less one: with parts = 10, two hits leave 8 segments
        // and the label reads 7.
        Assert.Equal((parts - 3).ToString(), Snake.SnakeLength.text);
        Host.Run(0.5f);
        // Once the block breaks, it no longer stops the head's climb.
        Assert.True(Head.localPosition.y > 10);
    }

    [Fact]
    public void AHitWithTheHeadAloneEndsTheGame()
    {
        Play();
        LoseWithHeadAlone();
        Assert.False(Head.gameObject.activeSelf);
        Assert.Equal("", Snake.SnakeLength.text);
        Assert.Equal("Snake", Snake.SnakeLength.transform.parent.name);
        Assert.NotNull(Find("GameoverPanel"));
        // The single hit that ends the game still scores its point.
        Assert.Equal(1, Game.score);
    }

    [Fact]
    public void BreakingAStarBlockAddsFiveToTheStarNumberAndStartsARocketRun()
    {
        Play();
        // The star block's number comes from invincibleNumber, and breaking it adds five: 2 + 5 =
        // 7.
        Game.invincibleNumber = 2;
        // The extra segments let the snake survive the blocks it meets on its way to row 20.
        for (int i = 0; i < 15; i++) Snake.AddBodyPart();
        Assert.True(RunUntil(() => Row(20) != null));
        Blocks star = Row(20).First(b => b.tag == "StarBlock");
        Assert.Equal(2, star.numberIndex);
        Assert.Equal("star", star.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite.name);
        Steer(star.transform.position.x);
        Assert.True(RunUntil(() => Snake.rocketMode));
        Assert.Equal(7, Game.invincibleNumber);
        Assert.False(star.transform.GetChild(1).gameObject.activeSelf);
        Assert.NotNull(Find("RocketIcon"));
        Assert.Equal(5, Game.speed);
    }

    [Fact]
    public void AStarBlockPickedAsTheStarAgainKeepsAStar()
    {
        Play();
        // 77 can come only from the star pick, so seeing it proves this block was picked as the
        // star.
        Game.invincibleNumber = 77;
        for (int i = 0; i < 15; i++) Snake.AddBodyPart();
        Assert.True(RunUntil(() => Row(20) != null));
        Click("Pause");
        Blocks star = Row(20).First(b => b.tag == "StarBlock");
        // Only the star pick gives 77: rows are placed from the pool until this star block is picked again.
        bool again = false;
        for (int i = 0; i < 300 && !again; i++)
        {
            bool held = star.tag == "StarBlock";
            // Cleared so that a 77 can only come from the PositionBlock call that follows.
            star.numberIndex = 0;
            Game._blockSpawn.PositionBlock();
            again = held && star.numberIndex == 77;
            Host.Step();
        }
        Assert.True(again);
        Assert.Equal("StarBlock", star.tag);
        Assert.Equal(2, star.transform.childCount);
        Assert.Equal("star", star.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void AColourRowHoldsTheHeadsColourAMissCostsASegmentAndAMatchBreaksTheBlock()
    {
        ToMenu();
        Click("ColorMode");
        Click("Play");
        Assert.True(RunUntil(() => Row(10) != null));
        Assert.Contains(Row(10), b => b.colorIndex == Head.GetComponent<BodyPart>().colorIndex);

        // In its lane the head eats a food of another colour before it reaches the block.
        Blocks block = Row(10)[2];
        Assert.True(RunUntil(() => Head.localPosition.y > 9));
        Assert.NotEqual(block.colorIndex, Head.GetComponent<BodyPart>().colorIndex);
        int parts = Snake.BodyParts.Count;
        // The miss against a block of another colour costs one segment, and the block stays.
        Assert.True(RunUntil(() => Snake.BodyParts.Count < parts, 1));
        Assert.True(block.GetComponent<SpriteRenderer>().enabled);

        // After the miss the head carries the block's colour, so the next hit breaks it: one
        // segment for the miss and one for the break.
        Assert.Equal(block.colorIndex, Head.GetComponent<BodyPart>().colorIndex);
        Assert.True(RunUntil(() => !block.GetComponent<SpriteRenderer>().enabled, 1));
        Assert.Equal(parts - 2, Snake.BodyParts.Count);
    }
}
