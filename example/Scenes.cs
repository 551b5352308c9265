// The host's part for the scenes: builds "Splash" (build index 0) and "Main" (1) as the Unity editor
// would have wired them. Art is a placeholder: sprites with names only.
using System;
using TapjoyUnity.Internal;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // The builders are passed as delegates, not called here; Host runs one when that scene is
        // loaded.
        Host.AddScene("Splash", BuildSplash);
        Host.AddScene("Main", BuildMain);
    }

    static void BuildSplash()
    {
        // The "MainCamera" tag is what lets Camera.main, used by Program.Show and SnakeMovement,
        // find this camera.
        Make("Main Camera", null, "MainCamera").AddComponent<Camera>();
        Make("Splash").AddComponent<WelterenSplash>();
        Make("AdsController").AddComponent<AdsController>();
        Make("TapjoyUnity").AddComponent<TapjoyUnityInit>();
    }

    static void BuildMain()
    {
        GameObject cam = Make("Main Camera", null, "MainCamera");
        // The camera sits 3 units up and 10 units in front of the z = 0 plane the snake and blocks
        // use.
        cam.transform.position = new Vector3(0, 3, -10);
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraFollow>();
        GameObject uiCam = Make("UI Camera");
        uiCam.AddComponent<Camera>();
        UIViewport viewport = uiCam.AddComponent<UIViewport>();
        // Both anchors are children of the main camera, one at its top-left and one at its
        // bottom-right point, so UIViewport gets the two corners it is given as Transforms.
        viewport.topLeft = Anchor("TopLeft", cam, MySetAnchor.MyAnchorPoint.TopLeft);
        viewport.bottomRight = Anchor("BottomRight", cam, MySetAnchor.MyAnchorPoint.RightBottom);
        viewport.fullSize = 5;
        // Two background tiles are stacked 10 apart, at y 0 and y 10 and z 1, behind the play
        // plane. Each tile's length of 10 matches that spacing.
        for (int i = 0; i < 2; i++)
        {
            GameObject tile = Picture("Background", null, "background");
            tile.transform.position = new Vector3(0, i * 10, 1);
            tile.AddComponent<RepositionBackground>().length = 10;
        }

        ColorManager colors = Make("ColorManager").AddComponent<ColorManager>();
        // Sprite names are 1-based: the number sprites run from "number block 1" to "number block
        // 50", and the colour sprites from "colour 1" to "colour 5".
        colors.numberModeColors = Sprites("number block ", 50);
        colors.ColorModeColors = Sprites("colour ", 5);
        colors.normalBomb = new Sprite("bomb");
        colors.celebratationBomb = new Sprite("festive bomb");
        colors.normalManget = new Sprite("magnet");
        colors.celebratationMagnet = new Sprite("festive magnet");

        GameObject sound = Make("SoundController");
        SoundController sc = sound.AddComponent<SoundController>();
        // Each sound is its own AudioSource on a child of the SoundController object.
        sc._buttonTap = Make("ButtonTap", sound).AddComponent<AudioSource>();
        sc._blockCollision = Make("BlockCollision", sound).AddComponent<AudioSource>();
        sc._foodPick = Make("FoodPick", sound).AddComponent<AudioSource>();
        sc._bomb = Make("BombBlast", sound).AddComponent<AudioSource>();
        sc._quit = Make("QuitSound", sound).AddComponent<AudioSource>();
        Make("MyConstants").AddComponent<MyConstants>();
        Make("EventSystem").AddComponent<EventSystem>();
        Purchases purchases = Make("Purchases").AddComponent<Purchases>();

        GameController gc = Make("GameController").AddComponent<GameController>();
        gc.speed = 3;
        gc.numberOfColors = 4;
        gc.spawnMinY = 10;
        gc.poolPosition = new Vector3(0, -100, 0);
        gc.invincibleNumber = 5;
        gc.scoreText = Make("ScoreText").AddComponent<Text>();
        // The score text starts at "0" before any score is added.
        gc.scoreText.text = "0";

        BoostBar boost = Make("BoostBar").AddComponent<BoostBar>();
        boost.BoostParent = Make("Boost", boost.gameObject);
        boost.barFill = Make("BarFill", boost.BoostParent).AddComponent<Image>();
        boost.barFill.sprite = new Sprite("bar fill");
        boost.magnetIcon_normal = Make("MagnetIcon", boost.BoostParent);
        boost.magnetIcon_normal.AddComponent<Image>().sprite = new Sprite("magnet icon");
        boost.magnetIcon_celebration = Make("FestiveMagnetIcon", boost.BoostParent);
        boost.magnetIcon_celebration.AddComponent<Image>().sprite = new Sprite("festive magnet icon");
        boost.rocketIcon_normal = Make("RocketIcon", boost.BoostParent);
        boost.rocketIcon_normal.AddComponent<Image>().sprite = new Sprite("rocket icon");
        // StopBar runs only after the fill and all three icons are assigned, so the bar starts
        // stopped with every part it refers to in place.
        boost.StopBar();

        // The body template gets a 0.4-unit trigger square and a BodyPart;
        // SnakeMovement.AddBodyPart instantiates it for each segment and calls ChangeSkin on that
        // BodyPart.
        GameObject body = Host.Prefab(Picture("Body", null, "body"));
        Trigger(body, 0.4f);
        body.AddComponent<BodyPart>();
        GameObject snakeObject = Make("Snake");
        SnakeMovement snake = snakeObject.AddComponent<SnakeMovement>();
        snake.bodyPrefab = body;
        snake.SnakeLength = Make("SnakeLength", snakeObject).AddComponent<TextMesh>();
        snake.collisionParticle = Make("CollisionParticles", snakeObject).AddComponent<ParticleSystem>();
        snake.bombParticle = Make("BombParticles", snakeObject).AddComponent<ParticleSystem>();

        // Four block colours, from "colour block 1" to "colour block 4", are shared by the row and
        // single-block spawners and match numberOfColors = 4.
        Sprite[] blockColors = Sprites("colour block ", 4);
        gc._blockSpawn = Make("BlockSpawn").AddComponent<BlockSpawn>();
        gc._blockSpawn.blockPrefab = Row("BlockRow", "block");
        gc._blockSpawn.celebrationBlockPrefab = Row("FestiveBlockRow", "festive block");
        gc._blockSpawn.starPrefab = Host.Prefab(Picture("Star", null, "star"));
        // The row spawner pools 3 rows, and the single-block spawner below pools 10.
        gc._blockSpawn.poolSize = 3;
        gc._blockSpawn.blockColors = blockColors;

        gc._simpleBox = Make("SimpleBlockSpawn").AddComponent<SimpleBlock>();
        gc._simpleBox.simpleBlock = SingleBlock("SimpleBox", "block");
        gc._simpleBox.simpleCelebrationBlock = SingleBlock("FestiveSimpleBox", "festive block");
        gc._simpleBox.poolSize = 10;
        gc._simpleBox.minSpawn = 1;
        gc._simpleBox.maxSpawn = 3;
        gc._simpleBox.blockColors = blockColors;

        gc._foodSpawn = Make("FoodSpawn").AddComponent<FoodSpawn>();
        gc._foodSpawn.FoodPrefab = Food("Food", "food");
        gc._foodSpawn.celebrationFoodPrefab = Food("FestiveFood", "festive food");
        gc._foodSpawn.minSpawn = 2;
        gc._foodSpawn.maxSpawn = 5;

        gc._bombSpawn = Make("BombSpawn").AddComponent<BombSpawn>();
        // The bomb, magnet and booster spawners all keep their template in a field named
        // bombPrefab. Pickup sets each template's name and tag to "Bomb", "Magnet" or "Booster".
        gc._bombSpawn.bombPrefab = Pickup("Bomb", "bomb");
        gc._bombSpawn.bombPrefab.AddComponent<Bomb>();
        gc._bombSpawn.minSpawn = 1;
        gc._bombSpawn.maxSpawn = 3;
        gc._magnetSpawn = Make("MagnetSpawn").AddComponent<MagnetSpawn>();
        gc._magnetSpawn.bombPrefab = Pickup("Magnet", "magnet");
        gc._magnetSpawn.bombPrefab.AddComponent<Magnet>();
        gc._magnetSpawn.minSpawn = 1;
        gc._magnetSpawn.maxSpawn = 2;
        gc._boosterSpawn = Make("BoosterSpawn").AddComponent<BoosterSpawn>();
        gc._boosterSpawn.bombPrefab = Pickup("Booster", "booster");
        gc._boosterSpawn.bombPrefab.AddComponent<Booster>();
        gc._spinnerSpawn = Make("SpinnersSpawn").AddComponent<SpinnersSpawn>();
        gc._spinnerSpawn.spinnerPrefab = Pickup("Spinner", "spinner");
        gc._spinnerSpawn.minSpawn = 1;
        gc._spinnerSpawn.maxSpawn = 3;
        gc._celebrationBG = Make("CelebrationBG").AddComponent<CelebrationBG>();
        gc._celebrationBG.prefabs = new GameObject[5];
        // This builds five decoration templates named "decoration 1" to "decoration 5".
        for (int i = 0; i < 5; i++) gc._celebrationBG.prefabs[i] = Host.Prefab(Picture("Decoration", null, "decoration " + (i + 1)));

        // These sprites are shared by the main menu's and the pause panel's sound buttons.
        Sprite soundOn = new Sprite("sound on"), soundOff = new Sprite("sound off");
        GameObject menu = Make("MainMenu");
        menu.AddComponent<CanvasGroup>();
        MainMenu mainMenu = menu.AddComponent<MainMenu>();
        gc.MainPanel = menu;
        // The mode buttons pass 0, 1 and 2 to SwitchMode for the number, colour and celebration
        // modes.
        mainMenu.numberMode = Button("NumberMode", menu, () => mainMenu.SwitchMode(0));
        mainMenu.colorMode = Button("ColorMode", menu, () => mainMenu.SwitchMode(1));
        mainMenu.celebrationMode = Button("CelebrationMode", menu, () => mainMenu.SwitchMode(2));
        Button("Play", menu, mainMenu.StartGame);
        // Button returns the GameObject, so the Image added here sits on the Sound button itself
        // and is what the menu changes between SoundOn and SoundOff.
        mainMenu.soundButton = Button("Sound", menu, mainMenu.SoundControl).AddComponent<Image>();
        mainMenu.SoundOn = soundOn;
        mainMenu.SoundOff = soundOff;
        Button("Quit", menu, mainMenu.QuitGame);
        mainMenu.quitPopup = Make("QuitPopup", menu);
        Button("QuitYes", mainMenu.quitPopup, () => mainMenu.QuitButton(1));
        Button("QuitNo", mainMenu.quitPopup, () => mainMenu.QuitButton(0));
        // The quit popup is hidden only after its Yes and No buttons have been made as its
        // children.
        mainMenu.quitPopup.SetActive(false);
        Button("MoreGames", menu, mainMenu.MoreGames);
        Button("RateUs", menu, mainMenu.RateUs);
        Button("Share", menu, mainMenu.Share);
        mainMenu.inAppGO = Button("RemoveAds", menu, purchases.purchaseIAppItem);
        mainMenu.highScore = Make("HighScore", menu).AddComponent<Text>();
        GameObject menuSnake = Picture("MenuSnake", menu, "colour 1");
        menuSnake.transform.position = new Vector3(0, 5, 0);
        mainMenu._snakeSplash = menuSnake.AddComponent<SnakeAnimationSplash>();
        // The gradient is a child of the main camera, so it moves with it. Its tween, disabled for
        // now, slides it from (0,-10,10) to (0,0,10) in 0.5 s.
        mainMenu.gradientBG = Picture("GradientBG", cam, "gradient");
        TweenPosition slide = mainMenu.gradientBG.AddComponent<TweenPosition>();
        slide.from = new Vector3(0, -10, 10);
        slide.to = new Vector3(0, 0, 10);
        slide.duration = 0.5f;
        slide.enabled = false;

        // The Pause button has no parent and is given an explicit rect of 120 by 120 at (960,
        // 1800).
        Button("Pause", null, gc.PauseGame).GetComponent<Button>().rect = new Rect(960, 1800, 120, 120);
        gc.PausePanel = Make("PausePanel");
        PausePanel pausePanel = gc.PausePanel.AddComponent<PausePanel>();
        // The panel object is both GameController's PausePanel and the PausePanel component's own
        // PauseParent.
        pausePanel.PauseParent = gc.PausePanel;
        Button("Resume", gc.PausePanel, pausePanel.Resume);
        Button("PauseQuit", gc.PausePanel, pausePanel.Quit);
        pausePanel.soundButton = Button("PauseSound", gc.PausePanel, pausePanel.SoundControl).AddComponent<Image>();
        pausePanel.SoundOn = soundOn;
        pausePanel.SoundOff = soundOff;
        // The pause, quit and continue panels are built with their buttons and then hidden.
        gc.PausePanel.SetActive(false);

        gc.QuitPanel = Make("QuitPanel");
        Button("Yes", gc.QuitPanel, () => gc.QuitButton(1));
        Button("No", gc.QuitPanel, () => gc.QuitButton(0));
        gc.QuitPanel.SetActive(false);

        gc.ContinueGamePopup = Make("ContinueGamePopup");
        Button("Continue", gc.ContinueGamePopup, gc.ResumeGame);
        gc.ContinueGamePopup.SetActive(false);

        gc.GameoverPanel = Make("GameoverPanel");
        // The game-over panel starts fully transparent and inactive.
        gc.GameoverPanel.AddComponent<CanvasGroup>().alpha = 0;
        GameoverPanel over = gc.GameoverPanel.AddComponent<GameoverPanel>();
        over.CurrentScore = Make("CurrentScore", gc.GameoverPanel).AddComponent<Text>();
        over.HighScore = Make("BestScore", gc.GameoverPanel).AddComponent<Text>();
        over.OneMoreLifePopup = Make("OneMoreLifePopup", gc.GameoverPanel);
        over.OneMoreLifePopup.AddComponent<Image>();
        over.countdownText = Make("Countdown", over.OneMoreLifePopup).AddComponent<Text>();
        Button("Watch", over.OneMoreLifePopup, over.RewadedVideoSucess);
        over.OneMoreLifePopup.SetActive(false);
        over.videoNotAvailablePopup = Make("VideoNotAvailablePopup", gc.GameoverPanel);
        Button("OK", over.videoNotAvailablePopup, over.OkButton);
        over.videoNotAvailablePopup.SetActive(false);
        over.newHighScorePopup = Make("NewHighScorePopup", gc.GameoverPanel);
        // The new-high-score popup starts at scale zero as well as inactive.
        over.newHighScorePopup.transform.localScale = Vector3.zero;
        Make("NewHighScore", over.newHighScorePopup).AddComponent<Text>().text = "New high score!";
        over.newHighScorePopup.SetActive(false);
        // This is the same object as GameController's ContinueGamePopup, not a copy.
        over.continueGamePopup = gc.ContinueGamePopup;
        Button("Restart", gc.GameoverPanel, over.ReloadGame);
        gc.GameoverPanel.SetActive(false);
    }

    /// <summary>
    /// A null parent leaves the object at the root. The tag defaults to "Untagged" unless a caller
    /// names one.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.SetParent(parent.transform);
        return go;
    }

    /// <summary>
    /// This is a named object with a SpriteRenderer whose placeholder sprite has only the given
    /// name.
    /// </summary>
    static GameObject Picture(string name, GameObject parent, string sprite)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<SpriteRenderer>().sprite = new Sprite(sprite);
        return go;
    }

    /// <summary>
    /// Names are the prefix plus a 1-based index: Sprites("colour ", 5) gives "colour 1" to "colour
    /// 5", so array index 0 holds "colour 1".
    /// </summary>
    static Sprite[] Sprites(string prefix, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++) sprites[i] = new Sprite(prefix + (i + 1));
        return sprites;
    }

    /// <summary>
    /// It returns the GameObject, not the Button, so callers can hang further components on it or
    /// store it.
    /// </summary>
    static GameObject Button(string name, GameObject parent, Action click)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<Button>().onClick = click;
        return go;
    }

    /// <summary>
    /// It returns the anchor's Transform, which is the type UIViewport's corner fields take.
    /// </summary>
    static Transform Anchor(string name, GameObject cam, MySetAnchor.MyAnchorPoint point)
    {
        GameObject go = Make(name, cam);
        go.AddComponent<MySetAnchor>()._MyAnchorPoint = point;
        return go.transform;
    }

    /// <summary>
    /// This adds a square 2D trigger collider with sides of the given size.
    /// </summary>
    static void Trigger(GameObject go, float size)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(size, size);
    }

    /// <summary>
    /// Name and tag both come from the first argument, so pickups are found by tag, for example
    /// "Bomb".
    /// </summary>
    static GameObject Pickup(string tag, string sprite)
    {
        GameObject go = Host.Prefab(Picture(tag, null, sprite));
        go.tag = tag;
        Trigger(go, 0.5f);
        return go;
    }

    static GameObject Food(string name, string sprite)
    {
        // Both food templates keep the tag "Food" and are told apart only by their name.
        GameObject go = Pickup("Food", sprite);
        go.name = name;
        // The count label is a TextMesh on a child named "Count", which Food keeps as foodCount.
        go.AddComponent<Food>().foodCount = Make("Count", go).AddComponent<TextMesh>();
        return go;
    }

    /// <summary>A block with its count label as child 0 and an edge collider along its bottom.</summary>
    static GameObject Block(string name, GameObject parent, string sprite, float x)
    {
        GameObject go = Picture(name, parent, sprite);
        go.tag = "Block";
        go.transform.localPosition = new Vector3(x, 0, 0);
        go.AddComponent<BoxCollider2D>();
        EdgeCollider2D edge = go.AddComponent<EdgeCollider2D>();
        // The edge is 1 unit wide and sits 0.5 below the block's centre, which puts it on the
        // bottom edge of a 1-unit block.
        edge.size = new Vector2(1, 0.1f);
        edge.offset = new Vector2(0, -0.5f);
        go.AddComponent<Blocks>().blockCount = Make("Count", go).AddComponent<TextMesh>();
        return go;
    }

    /// <summary>Five blocks across the lanes; ScaleWidth makes each a fifth of the screen.</summary>
    static GameObject Row(string name, string sprite)
    {
        GameObject row = Host.Prefab(Make(name));
        row.AddComponent<ScaleWidth>();
        // Blocks sit at local x = i - 2, which is -2, -1, 0, 1 and 2, the same five lanes
        // SpinnersSpawn uses.
        for (int i = 0; i < 5; i++) Block("Block", row, sprite, i - 2);
        return row;
    }

    /// <summary>One block and, beside it, four bars hanging between the lanes below it.</summary>
    static GameObject SingleBlock(string name, string sprite)
    {
        GameObject box = Host.Prefab(Make(name));
        box.AddComponent<ScaleWidth>();
        GameObject block = Block("SimpleBlock", box, sprite, 0);
        GameObject bars = Make("Bars", box);
        for (int i = 0; i < 4; i++)
        {
            GameObject bar = Picture("Bar", bars, "bar");
            bar.tag = "Bar";
            // Bars sit at x -1.5, -0.5, 0.5 and 1.5, midway between lanes. Each is centred at y
            // -1.25 and is 1.5 tall, so it runs from -2 up to -0.5, the block's bottom edge.
            bar.transform.localPosition = new Vector3(i - 1.5f, -1.25f, 0);
            bar.AddComponent<BoxCollider2D>().size = new Vector2(0.1f, 1.5f);
            bar.AddComponent<BarCollision>();
        }
        // The bars' parent is handed to the block's Blocks component as barParent.
        block.GetComponent<Blocks>().barParent = bars.transform;
        return box;
    }
}
