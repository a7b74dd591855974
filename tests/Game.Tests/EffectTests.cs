/*
 * Checks the effect scripts, the demo camera, the older IMGUI menu and a prefs-clearing script by
 * driving the host's frame loop. Prefabs from Scenes are cloned into the scene, and time moves on
 * through Host.Frame, Program.Wait or a wait command. The tests then read back object state, what
 * the host recorded as drawn, the loaded level and saved prefs. Objects that have gone are checked
 * with == null, which the engine's equality makes true once an object is destroyed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectTests : GameTest
{
    /// <summary>
    /// Clones at height 1 with no rotation; the cast is needed because Instantiate hands back an
    /// Object.
    /// </summary>
    static GameObject Spawn(GameObject prefab) => (GameObject)Object.Instantiate(prefab, new Vector3(0, 1, 0), Quaternion.identity);

    [Fact]
    public void EffectsRemoveThemselvesWhenDoneOrAfterTheirTime()
    {
        var win = Spawn(Scenes.WinEffect());
        var teleporter = Spawn(Scenes.Effect("TeleporterEffect"));
        var endStar = Spawn(Scenes.EndStar());
        var stars = Spawn(Scenes.StarEffects());
        // Emission starts off on every star particle system and must be on after two frames; the
        // clone must also have exactly two children.
        Assert.All(stars.GetComponentsInChildren<ParticleSystem>(), p => Assert.False(p.enableEmission));
        Host.Frame();
        Host.Frame();
        Assert.All(stars.GetComponentsInChildren<ParticleSystem>(), p => Assert.True(p.enableEmission));
        Assert.Equal(2, stars.transform.childCount);
        Program.Wait(1.6f);
        Assert.True(teleporter == null && stars == null);
        Assert.True(win != null && endStar != null);
        // Traced times: the end star moves between 1.6 s and 2.6 s and holds still from 2.6 s to
        // 2.8 s. By 3.3 s both it and the win effect are gone.
        var moving = endStar.transform.position;
        Program.Wait(1f);
        Assert.NotEqual(moving, endStar.transform.position);
        var stopped = endStar.transform.position;
        Program.Wait(0.2f);
        Assert.Equal(stopped, endStar.transform.position);
        Program.Wait(0.5f);
        Assert.True(win == null && endStar == null);
    }

    [Fact]
    public void AnEffectMayOnlyDeactivateItself()
    {
        var prefab = Scenes.Effect("Sparks");
        // The flag is set on the prefab, so the clone copies it; after the same 1.6 s the object
        // must still exist but be switched off.
        prefab.GetComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
        var sparks = Spawn(prefab);
        Program.Wait(1.6f);
        Assert.True(sparks != null);
        Assert.False(sparks.activeSelf);
    }

    [Fact]
    public void TheDemoCameraCirclesItsCentre()
    {
        var centre = new GameObject("Centre");
        var camera = new GameObject("Camera");
        camera.transform.position = new Vector3(10, 0, 0);
        camera.AddComponent<CFX_Demo_RotateCamera>().rotationCenter = centre.transform;
        Program.Wait(1);
        var p = camera.transform.position;
        // Starting 10 units out on x, the camera must keep a radius of 10 and reach z = -5 after
        // one second. That is an angle whose sine is 0.5, such as 30 degrees round toward -z.
        Assert.Equal(10, System.Math.Sqrt(p.x * p.x + p.z * p.z), 3);
        Assert.Equal(-5, p.z, 1);
    }

    // The older IMGUI menu, as the last scene but one; clicks are touches at GUI points (from the top left).
    static void OldMenu()
    {
        var menu = new GameObject("OldMenu");
        menu.AddComponent<AudioSource>();
        var script = menu.AddComponent<DungeonMenuscriptBackUp>();
        script.scrollViewStyle = script.infoStyle = script.dummyStyle = script.levelNumberStyle = script.selectStyle = new GUIStyle();
        script.starEffects = Scenes.StarEffects();
        // Every public Texture field gets a blank texture named after the field, so what the host
        // records as drawn can be matched by field name.
        foreach (var field in typeof(DungeonMenuscriptBackUp).GetFields().Where(f => f.FieldType == typeof(Texture)))
            field.SetValue(script, new Texture { name = field.Name });
    }

    // A tap at a GUI point given as shares of the screen; then the next frame draws.
    static void Click(float x, float y)
    {
        // GUI y runs down from the top and touch y runs up from the bottom: Click(0.3, 0.7) on
        // 1280x720 taps at (384, 720 - 504 = 216).
        Program.Swipe(new Vector2(x * Screen.width, Screen.height - y * Screen.height));
        Host.Frame();
    }

    [Fact]
    public void TheOlderMenuLeadsThroughADifficultyToALevelGridWithStars()
    {
        // Build list: scenes 0 and 2 are empty, 1 is Level1, 3 is the older menu and 4 is the
        // level select, so Load(3) opens the menu and the level tile leads to scene 1.
        Host.Reset(1280, 720, RuntimePlatform.Android, () => { }, Scenes.Level1, () => { }, OldMenu, Scenes.LevelSelect);
        PlayerPrefs.SetInt("Level1Star", 3);
        Load(3);
        Assert.Contains(Host.Drawn, d => d.Texture == "play");
        Click(0.3f, 0.7f);
        Assert.Contains(Host.Drawn, d => d.Texture == "beginner");
        Click(0.3f, 0.28f);
        Assert.Contains(Host.Drawn, d => d.Texture == "threeStar");
        Assert.Contains(Host.Drawn, d => d.Text == "28");
        Click(0.15f, 0.2f);
        Run("wait 2");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void TheOlderMenusMediumAndHardTilesOpenTheirGrids()
    {
        Host.Reset(1280, 720, RuntimePlatform.Android, () => { }, Scenes.Level1, () => { }, OldMenu, Scenes.LevelSelect);
        Load(3);
        Click(0.3f, 0.7f);
        Assert.Contains(Host.Drawn, d => d.Texture == "hard");
        Click(0.3f, 0.5f);
        Assert.DoesNotContain(Host.Drawn, d => d.Texture == "beginner");
        Assert.Contains(Host.Drawn, d => d.Texture == "medium");
        Assert.Contains(Host.Drawn, d => d.Text == "1");
        Run("key Escape");
        Click(0.7f, 0.5f);
        Assert.DoesNotContain(Host.Drawn, d => d.Texture == "beginner");
        Assert.Contains(Host.Drawn, d => d.Texture == "hard");
    }

    [Fact]
    public void TheOlderMenuStepsBackByButtonOrEscapeAndQuitsFromItsMainPage()
    {
        Host.Reset(1280, 720, RuntimePlatform.Android, () => { }, Scenes.Level1, () => { }, OldMenu, Scenes.LevelSelect);
        Load(3);
        Click(0.6f, 0.7f);
        Assert.Contains(Host.Drawn, d => d.Text != null && d.Text.StartsWith("Tiles is a relaxing"));
        Run("key Escape");
        Assert.Contains(Host.Drawn, d => d.Texture == "play");
        Click(0.3f, 0.7f);
        Click(0.3f, 0.28f);
        // This tap steps back from the level grid to the difficulty page; the same spot on the
        // main page requests quitting.
        Click(0.05f, 0.85f);
        Assert.Contains(Host.Drawn, d => d.Texture == "beginner");
        Run("key Escape");
        Assert.Contains(Host.Drawn, d => d.Texture == "play");
        Assert.False(Host.QuitRequested);
        Click(0.05f, 0.85f);
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void DeleteEditorPrefsClearsTheSavedProgress()
    {
        PlayerPrefs.SetInt("Level1Star", 3);
        new GameObject("Prefs").AddComponent<DeleteEditorPrefs>();
        Host.Frame();
        Assert.False(PlayerPrefs.HasKey("Level1Star"));
    }
}
