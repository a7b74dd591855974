// The host's part, scene by scene: builds in code the objects that each scene of the build list holds,
// with the inspector values that the scripts look up. Three small levels of its own; art is named blanks.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
    // Points every GC and HSController at the score server (e.g. http://127.0.0.1:8089/); unset, they keep
    // the code's own addresses.
    public static string ScoresUrl = Environment.GetEnvironmentVariable("SCORES_URL");

    // 0 first scene, 1-3 levels, 4 the scene after the last level, 5 menu, 6 level select.
    public static void Setup(int width, int height, RuntimePlatform platform = RuntimePlatform.Android)
    {
        // The array gives seven scenes, index 0 to 6, so Application.levelCount is 7 and
        // Program.Start's levelCount - 2 loads 5, the menu. Reset also clears every scene object,
        // PlayerPrefs and input, so a second Setup starts from nothing.
        Host.Reset(width, height, platform, () => { }, Level1, Level2, Level3, () => { }, Menu, LevelSelect);
    }

    // Tiles by character: S sun, E moon, . tile, # blocker, T/U teleporters, D diagonal, X twister,
    // 1-5 the tutorial hand's stops; column = x, row = -z.
    public static void Level1()
    {
        // The rows differ in length: row 0 has five columns and the others four. The camera
        // therefore centres on the widest row, at x = 2, and on z = -1 for three rows.
        Level(new[] { "S..1#", "3..2", "4.5E" }, 14, 11);
        var tip = new GameObject("Tip").AddComponent<Dialogue>();
        tip.dialogue = Art<Texture>("dialogue");
        tip.tipStyle = new GUIStyle();
        tip.tip = "Flip every tile on your way from the sun to the moon.";
        var hand = new GameObject("MultiHand").AddComponent<MultiHand>();
        hand.hand = Art<Texture>("hand");
        // A chained assignment, so runTime and fadeTime both get 3.
        hand.runTime = hand.fadeTime = 3;
        hand.waitTime = 2;
    }

    /// <summary>
    /// 'T' and 'U' become objects named Teleporter and Teleporter2; Board gives both the teleporter
    /// flag.
    /// </summary>
    public static void Level2() => Level(new[] { "S.T", "D..", "U.E" }, 9, 7);

    /// <summary>
    /// Level returns the board's GC so that stoplevel can be set here; only this level sets it.
    /// </summary>
    public static void Level3() => Level(new[] { "ES..", " .X.", " ..." }, 12, 9).stoplevel = true;

    /// <summary>
    /// The camera comes first, then the board, then the HUD. The first Hud call builds a prefab
    /// copy outside the scene for uiPad; the one in UI Root is the HUD that is shown.
    /// </summary>
    public static GC Level(string[] rows, int twoStar, int threeStar)
    {
        var scripts = Camera(rows).AddComponent<CamScript>();
        scripts.sixteenTen = 3.2f;
        scripts.thousand = 3.3f;
        scripts.eightHoundred = 3.1f;
        scripts.fiftyFour = 3.4f;
        scripts.threeTwo = 3.5f;
        scripts.thirteen = 3.6f;
        scripts.SIII = 2.8f;
        scripts.thirteenOffsetX = 0.5f;
        scripts.thirteenOffsetY = -0.5f;
        scripts.uiPad = Hud(null, true);
        var gc = Board(rows, twoStar, threeStar);
        Hud(Make("UI Root"), false);
        return gc;
    }

    public static void Menu()
    {
        // The menu's single seven-tile row puts the camera at x = 3, z = 0.
        Camera(new[] { "S.....E" }).AddComponent<MainMenuCamera>().thirteen = 4;
        Board(new[] { "S.....E" }, 0, 0);
        // This must come after Board: it collects the seven tiles just made, which HideTiles and
        // ShowTiles later share.
        var tiles = GameObject.FindGameObjectsWithTag("Cube");
        var follower = GameObject.Find("Follower");
        var music = new GameObject("Music") { tag = "Music" };
        music.AddComponent<AudioSource>();
        music.AddComponent<DontDestroy>();
        var root = Make("UI Root");
        var front = Make("Front", root);
        // Options, Scores and Panel6 start inactive, so Front is the panel that is shown and
        // pressed first.
        var options = Make("Options", root, false);
        var scores = Make("Scores", root, false);
        // Panels reads exactly indices 0 to 5 into panel1 to panel6, so the order here decides
        // which panel is which.
        var panels = new[] { front, options, scores, Make("Panel4", root), Make("Panel5", root), Make("Panel6", root, false) };
        var hand = new GameObject("Hand");
        var tutorial = hand.AddComponent<Hand>();
        tutorial.hand = Art<Texture>("hand");
        tutorial.firstPanel = front;
        tutorial.runTime = 3;
        tutorial.waitTime = 2;

        var menu = Button("Menu", front);
        // A press on Menu runs SwitchPanel.OnClick, which hides Front and shows Options. HideTiles
        // on the same object gets the same tiles, hand and follower that ShowTiles on BackButton
        // gets.
        Switch(menu, front, options);
        var hide = menu.AddComponent<HideTiles>();
        hide.cubes = tiles;
        hide.hand = hand;
        hide.follower = follower;
        Button("Levels", options).AddComponent<LoadLevelSelect>();
        Switch(Button("Scores", options), options, scores);
        Button("Sound", options).AddComponent<SoundToggle>();
        var giftiz = Make("Giftiz", options);
        giftiz.AddComponent<UISprite>();
        giftiz.AddComponent<NGUIGiftiz>();

        var table = scores.AddComponent<HSController>();
        // The base is used by plain concatenation, so it needs its trailing slash: "base/" gives
        // "base/addscore.php?". ScoreServer answers 404 to topscores.php, since it serves only
        // addscore.php and display.php.
        if (ScoresUrl != null)
        {
            table.addScoreURL = ScoresUrl + "addscore.php?";
            table.highscoreURL = ScoresUrl + "display.php?";
            table.topscoresURL = ScoresUrl + "topscores.php";
        }
        // Ten name and number pairs match the ten rows that display.php returns.
        for (int i = 0; i < 10; i++)
        {
            Label("Name" + i, scores, "").tag = "NameEntry";
            Label("Number" + i, scores, "").tag = "NumberEntry";
        }
        Label("RankEntryYou", scores, "");
        Label("NameEntryYou", scores, "");
        Label("NumberEntryYou", scores, "");

        var back = new GameObject("BackButton");
        Panels(back.AddComponent<BackButtonPanels>(), panels);
        var show = back.AddComponent<ShowTiles>();
        show.cubes = tiles;
        show.hand = hand;
        show.follower = follower;
        var hidePanels = new GameObject("HidePanels").AddComponent<HidePanels>();
        // Panel4 goes to panelsIfNo and Panel5 to panelsIfYes.
        hidePanels.panelsIfNo = new[] { panels[3] };
        hidePanels.panelsIfYes = new[] { panels[4] };
    }

    public static void LevelSelect()
    {
        var root = Make("UI Root");
        var intro = Label("Intro", root, "Choose a pack");
        var packs = Make("Packs", root, false);
        // Intro, Packs, then Pack1 to Pack4 make exactly the six panels that Panels needs.
        var panels = new List<GameObject> { intro, packs };
        string[] names = { "GettingStarted", "LevelUp", "Spinning", "Patterns" };
        for (int i = 0; i < names.Length; i++)
        {
            panels.Add(Make("Pack" + (i + 1), root, false));
            var button = Button(names[i], packs);
            // panels[i + 2] is the pack panel added just above, so each pack button opens its own
            // pack.
            Switch(button, packs, panels[i + 2]);
            var stars = Label(names[i] + "Stars", button, "").AddComponent<CalculatePackStars>();
            stars.totalStars = 90;
            // Each pack covers thirty levels: for i = 1, levels 31 to 60.
            stars.startLevel = 30 * i + 1;
            stars.endLevel = 30 * i + 30;
            // stars is the CalculatePackStars component, so its gameObject is the label that gets
            // the font size.
            stars.gameObject.AddComponent<FontSizeFromScreen>().size = 40;
        }
        for (int level = 1; level <= 3; level++)
        {
            // Only Pack1 (panels[2]) gets level buttons.
            var button = Button("Level" + level, panels[2]);
            // levelNumber 1 to 3 matches the scene indices of Level1 to Level3 in Setup.
            button.AddComponent<LoadALevel>().levelNumber = level;
            var stars = Make("Level" + level + "Stars", button);
            stars.AddComponent<UISprite>();
            stars.AddComponent<FigureOutStars>().level = level;
        }
        var select = new GameObject("LevelSelect");
        select.AddComponent<DungeonMenuscript>().starEffects = StarEffects();
        // One object carries the pack menu, the Intro-to-Packs switch and the back panels.
        Switch(select, intro, packs);
        Panels(select.AddComponent<BackButtonPanels>(), panels.ToArray());
    }

    // Prefabs: objects outside the scene until instantiated.
    public static GameObject Effect(string name)
    {
        var effect = Host.Prefab(name);
        effect.AddComponent<ParticleSystem>();
        // Every effect is a prefab with a particle system and an auto-destruct component.
        effect.AddComponent<CFX_AutoDestructShuriken>();
        return effect;
    }

    public static GameObject EndStar()
    {
        var star = Effect("EndStar");
        star.GetComponent<ParticleSystem>().loop = true;
        star.AddComponent<CFX3_AutoStopLoopedEffect>();
        star.AddComponent<CFX3_Demo_Translate>();
        return star;
    }

    public static GameObject StarEffects()
    {
        var effects = Host.Prefab("StarEffects");
        effects.AddComponent<CFX_AutodestructWhenNoChildren>();
        effects.AddComponent<CFX_ShurikenThreadFix>();
        // Two child effects are parented to it, so its transform's childCount is 2.
        for (int i = 0; i < 2; i++) Effect("Stars").transform.parent = effects.transform;
        return effects;
    }

    public static GameObject WinEffect()
    {
        var effect = Host.Prefab("WinEffect");
        effect.AddComponent<DestroyEffect>();
        return effect;
    }

    // The camera above the board's middle.
    static GameObject Camera(string[] rows)
    {
        // The MainCamera tag is how Program.At finds this camera through Camera.main.
        var go = new GameObject("Main Camera") { tag = "MainCamera" };
        int width = 0;
        foreach (var row in rows) width = Math.Max(width, row.Length);
        // The camera stands 10 above the board's centre, at the middle of columns 0 to width - 1
        // and rows 0 to -(rows - 1).
        go.transform.position = new Vector3((width - 1) / 2f, 10, -(rows.Length - 1) / 2f);
        go.AddComponent<UnityEngine.Camera>().orthographicSize = 3;
        return go;
    }

    // GC, IngameMenu, Follower and the tiles.
    static GC Board(string[] rows, int twoStar, int threeStar)
    {
        var controller = new GameObject("GC");
        controller.AddComponent<AudioSource>();
        var gc = controller.AddComponent<GC>();
        gc.twoStar = twoStar;
        gc.threeStar = threeStar;
        gc.nice = Art<Texture>("nice");
        gc.great = Art<Texture>("great");
        gc.perfect = Art<Texture>("perfect");
        gc.textTime = 1;
        // Each board builds its own EndStar prefab.
        gc.endStar = EndStar();
        gc.win = Art<AudioClip>("win");
        if (ScoresUrl != null)
        {
            gc.addScoreURL = ScoresUrl + "addscore.php?";
            gc.highscoreURL = ScoresUrl + "display.php?";
            gc.topscoresURL = ScoresUrl + "topscores.php";
        }
        new GameObject("IngameMenu") { tag = "InMenu" }.AddComponent<IngameMenu>();
        var follower = new GameObject("Follower");
        follower.AddComponent<ParticleSystem>().loop = true;
        follower.AddComponent<Follower>();

        // One win effect and one teleporter effect are shared by every tile on this board.
        var winEffect = WinEffect();
        var teleporterEffect = Effect("TeleporterEffect");
        for (int row = 0; row < rows.Length; row++)
            for (int x = 0; x < rows[row].Length; x++)
            {
                char c = rows[row][x];
                // A space leaves a gap but keeps the column count, so " .X." starts its tiles at x
                // = 1.
                if (c == ' ') continue;
                var tile = new GameObject(c == 'T' ? "Teleporter" : c == 'U' ? "Teleporter2" : "Cube") { tag = "Cube" };
                // Column becomes x and row becomes -z, which Program.Column and Program.Row undo
                // when the board is printed.
                tile.transform.position = new Vector3(x, 0, -row);
                // Every tile starts with the "normal" sprite, which Program.Glyph prints as '.'.
                tile.AddComponent<SpriteRenderer>().sprite = Art<Sprite>("normal");
                tile.AddComponent<ParticleSystem>();
                tile.AddComponent<AudioSource>();
                tile.AddComponent<BoxCollider>();
                var cube = tile.AddComponent<Cube>();
                // Any character that sets no flag here, such as '.', gives a plain tile with every
                // flag false.
                cube.startCube = c == 'S';
                cube.endCube = c == 'E';
                cube.blocker = c == '#';
                cube.teleporter = c == 'T' || c == 'U';
                cube.diagonal = c == 'D';
                cube.twister = c == 'X';
                cube.cubeStopOne = c == '1';
                cube.cubeStopTwo = c == '2';
                cube.cubeStopThree = c == '3';
                cube.cubeStopFour = c == '4';
                cube.cubeStopFive = c == '5';
                // The sprite names must stay "sun", "moon" and the rest, because Program.Glyph
                // picks characters by these names.
                cube.sun = Art<Sprite>("sun");
                cube.moon = Art<Sprite>("moon");
                cube.teleport = Art<Sprite>("teleport");
                cube.diagonalSprite = Art<Sprite>("diagonal");
                cube.twisty = Art<Sprite>("twisty");
                cube.buttonDown = Art<Sprite>("buttonDown");
                cube.click = Art<AudioClip>("click");
                cube.twistSound = Art<AudioClip>("twist");
                cube.winEffect = winEffect;
                cube.teleporterEffect = teleporterEffect;
                cube.lerpTime = 0.3f;
            }
        return gc;
    }

    // The level's HUD (panel1 of its BackButtonPanels), in the UI Root or as the uiPad prefab.
    static GameObject Hud(GameObject parent, bool prefab)
    {
        var hud = Make("HUD", parent, true, prefab);
        // The HUD is its own panel1.
        hud.AddComponent<BackButtonPanels>().panel1 = hud;
        // With prefab true the labels are also built outside the scene, each parented under the
        // prefab HUD.
        Label("MoveCount", hud, "0", prefab);
        Label("TileCount", hud, "", prefab);
        var name = Label("LevelName", hud, "", prefab);
        name.AddComponent<FigureLevelName>();
        name.AddComponent<FontSizeFromScreen>().size = 30;
        Label("Tiles", hud, "", prefab).AddComponent<GetTilesFromIGM>();
        return hud;
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true, bool prefab = false)
    {
        var go = prefab ? Host.Prefab(name) : new GameObject(name);
        // The parent is set before SetActive, so an object made inactive here is already in its
        // parent's child list.
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    static GameObject Label(string name, GameObject parent, string text, bool prefab = false)
    {
        var go = Make(name, parent, true, prefab);
        go.AddComponent<UILabel>().text = text;
        return go;
    }

    // An NGUI button with its caption.
    static GameObject Button(string name, GameObject parent) => Label(name, parent, name);

    static void Switch(GameObject button, GameObject hide, GameObject show)
    {
        var switcher = button.AddComponent<SwitchPanel>();
        switcher.hidePanel = hide;
        switcher.showPanel = show;
    }

    static void Panels(BackButtonPanels back, GameObject[] panels)
    {
        back.panel1 = panels[0];
        back.panel2 = panels[1];
        back.panel3 = panels[2];
        back.panel4 = panels[3];
        back.panel5 = panels[4];
        back.panel6 = panels[5];
    }

    /// <summary>
    /// Art objects carry only a name, which is all the host reads from them.
    /// </summary>
    static T Art<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };
}
