/*
 * Runs the game's scripts through the example host in xUnit tests. Each test builds a new Host on
 * a fresh main menu, feeds it typed lines as a player would, and then reads back objects,
 * PlayerPrefs, Time and the captured console output. Levels are reached through StartLevel, which
 * stores progress and goes through the menu's own level selection before scene 3 is built. Shown
 * and Get see only objects that are active in the hierarchy. Count searches everything written to
 * the console, including the host's status lines and the stubs' lines.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The scripts share static state (PlayerPrefs, Time, their own statics): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly StringWriter output = new StringWriter();
    readonly Host host;

    // A first launch of the example host on the main menu, its output kept.
    public GameTests()
    {
        // Output is redirected before the host is built, so the status lines, stub lines and
        // errors from the very first load all land where Count searches.
        Console.SetOut(output);
        // PlayerPrefs and this MainMenu static outlive a test, so both are reset before the host
        // loads the menu.
        PlayerPrefs.DeleteAll();
        MainMenu.MainMenuAdd = false;
        host = new Host();
    }

    void Lines(params string[] lines)
    {
        foreach (string line in lines)
        {
            host.Line(line);
        }
    }

    /// <summary>
    /// The first wait runs the menu's Start, the calls choose the level and load scene 3, and the
    /// last wait runs the gameplay scripts' Start. Progress defaults to 1, which keeps only level 1
    /// unlocked.
    /// </summary>
    void StartLevel(int level, int progress = 1)
    {
        PlayerPrefs.SetInt("LevelComplete", progress);
        Lines("wait 0.1", "call SelectedLevel " + level, "call LoadGamePlay", "wait 0.1");
    }

    /// <summary>
    /// Find sees only active objects, so this throws for an inactive or missing name, where Shown
    /// simply gives false.
    /// </summary>
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    static bool Shown(string name) => GameObject.Find(name) != null;

    /// <summary>
    /// Splitting on the text gives one more piece than there are occurrences: "a X b X" splits into
    /// three pieces, which counts 2.
    /// </summary>
    int Count(string text) => output.ToString().Split(text).Length - 1;

    [Fact]
    public void MainMenuStoresFirstLaunchAndShowsTheInterstitialOnceBackFromALevel()
    {
        // A single frame runs the menu's Start; the test expects it to store 1 for both keys and
        // show one banner.
        Lines("wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("LevelComplete"));
        Assert.Equal(1, PlayerPrefs.GetInt("selectedIndex"));
        Assert.Equal(1, Count("ShowBanner 0"));
        Lines("call LoadGamePlay", "wait 0.1", "call MainMenu", "wait 0.1");
        // The menu is reloaded directly, and the next frame's Start is expected to show
        // interstitial 5 exactly once.
        SceneManager.LoadScene(2);
        Lines("wait 0.1");
        Assert.Equal(1, Count("ShowInterstitial 5"));
    }

    [Fact]
    public void EscapeOpensTheQuitPanel()
    {
        // The first wait lets the menu's Start run before Escape is held for its one frame.
        Lines("wait 0.1", "key Escape");
        Assert.True(Shown("QuitPanel"));
        Assert.Equal(1, Count("ShowInterstitial 1"));
    }

    [Fact]
    public void ActivatePanelsShowsOnlyThePanelAskedFor()
    {
        Lines("call ActivatePanels RateUsPanel");
        // Where keeps the listed order, so exactly one panel may remain shown.
        Assert.Equal(new[] { "RateUsPanel" }, new[] { "MainMenuPanel", "LevelSelectionPanel", "RateUsPanel", "QuitPanel", "LoadingPanel" }.Where(Shown));
    }

    [Theory]
    [InlineData(1)]
    [InlineData(10)]
    public void LevelSelectionLocksTheLevelsBeyondTheStoredProgress(int progress)
    {
        PlayerPrefs.SetInt("LevelComplete", progress);
        Lines("wait 0.1", "call ActivatePanels LevelSelectionPanel", "wait 0.1");
        for (int level = 1; level <= 10; level++)
        {
            // With progress 1, only Level1 is interactable and locks 2 through 10 are shown; with
            // progress 10, every button is open and no lock is shown.
            Assert.Equal(level <= progress, Get<Button>("Level" + level).interactable);
            Assert.Equal(level > progress, Shown("Lock" + level));
        }
    }

    [Fact]
    public void TheChosenLevelButtonIsColouredApart()
    {
        // The argument 3 picks btns[3], which is Level4, so that button alone is expected to take
        // the yellow colour.
        Lines("call ActivatePanels LevelSelectionPanel", "call OnbtnClicked 3");
        for (int level = 1; level <= 10; level++)
        {
            Assert.Equal(level == 4 ? new Color(236 / 255f, 216 / 255f, 0, 1) : new Color(1, 1, 1, 1), Get<Image>("Level" + level).color);
        }
    }

    [Fact]
    public void SessionFromMainMenuStartsTheChosenLevel()
    {
        StartLevel(4);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("Drive loader truck and follow arrow pointer.\n\n Drop the bricks in the dumper truck.", Get<Text>("objtext").text);
    }

    [Fact]
    public void LoadingScreenFillsItsImageThenOpensTheGameplayAfterASecond()
    {
        // After 5 frames the fill is expected near half and scene 2 still active; 7 more frames,
        // 1.2 s in all, are expected to have opened scene 3.
        Lines("wait 0.1", "call ActivatePanels LoadingPanel", "wait 0.5");
        Assert.InRange(Get<Image>("LoadingPanel").fillAmount, 0.4f, 0.6f);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Lines("wait 0.7");
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void LinksOpenTheStorePages()
    {
        // The rate page is expected twice: once from the menu's RateUsLink, and once from RateUs
        // in gameplay.
        string ratePage = "OpenURL https://play.google.com/store/apps/details?id=" + MainMenu.Packge_name + "&hl=en";
        Lines("call MoreApps", "call RateUsLink");
        StartLevel(1);
        Lines("call RateUs");
        Assert.Equal(1, Count("OpenURL https://play.google.com/store/apps/developer?id=Caltedor+Studios"));
        Assert.Equal(2, Count(ratePage));
    }

    [Fact]
    public void QuitGAmeEndsTheRun()
    {
        // QuitGAme raises quitting, so Run stops before reading "show MainMenu", and that object's
        // line is never printed.
        host.Run(new StringReader("call QuitGAme\nshow MainMenu"));
        Assert.Equal(0, Count("MainMenu: active"));
    }

    /// <summary>
    /// Fuels lists "vehicle:fuel" for every vehicle meant to be shown. Place gives
    /// "vehicle:placeField", where the vehicle must stand at that place, and an empty place skips
    /// the check. Target is the name of the arrow's target.
    /// </summary>
    [Theory]
    [InlineData(1, "Loader:200 Dumper:130", "Dumper:DumperPosL1", "Stone")]
    [InlineData(2, "Dumper:130 steam_roller:330", "steam_roller:SteamRollerPosL2", "steam_roller")]
    [InlineData(3, "Crane:280", "", "gaintblock")]
    [InlineData(4, "Loader:160 Dumper:130", "Dumper:DumperPosL4", "Brick")]
    [InlineData(5, "Dumper:180 Excavator:250", "Dumper:DumperPosL5", "sand")]
    [InlineData(6, "Crane:410", "", "woodbox")]
    [InlineData(7, "Dumper:130 steam_roller:380", "steam_roller:SteamRollerPosL7", "steam_roller")]
    [InlineData(8, "Crane:250", "", "cementBox")]
    [InlineData(9, "Loader:150 Dumper:130", "Dumper:DumperPosL9", "Stone")]
    [InlineData(10, "Loader:130 Dumper:250", "Loader:ExcavatorPosL10", "Brick")]
    public void EachLevelSetsUpItsAreaVehiclesPlacesObjectiveArrowAndFuel(int level, string fuels, string place, string target)
    {
        StartLevel(level);
        for (int area = 1; area <= 10; area++)
        {
            Assert.Equal(area == level, Shown("Level" + area));
        }
        string[] vehicles = fuels.Split(' ').Select(f => f.Split(':')[0]).ToArray();
        foreach (string vehicle in new[] { "Loader", "Dumper", "Excavator", "Crane", "steam_roller" })
        {
            Assert.Equal(vehicles.Contains(vehicle), Shown(vehicle));
        }
        foreach (string[] fuel in fuels.Split(' ').Select(f => f.Split(':')))
        {
            Assert.Equal(float.Parse(fuel[1]), Get<CarAudioController>(fuel[0]).MaxFuel);
            Assert.Equal(float.Parse(fuel[1]), Get<CarAudioController>(fuel[0]).currentFuel);
        }
        if (place != "")
        {
            Assert.Equal(Get<Transform>(place.Split(':')[1]).position, Get<Transform>(place.Split(':')[0]).position);
        }
        Assert.False(string.IsNullOrEmpty(Get<Text>("objtext").text));
        // includeInactive is needed because the arrow can be inactive while the player is shown.
        Assert.Equal(target, GameObject.FindObjectsOfType<LookAt>(true)[0].target.name);
    }

    [Fact]
    public void ArrowAndCameraButtonShowOnlyWithoutThePlayerAndTheArrowFacesItsTarget()
    {
        StartLevel(1);
        Assert.False(Shown("Arrow") || Shown("cameraButton"));
        // With the Stone at (5, 0, 0) and the arrow at the origin, yaw is atan2(5, 0) / 2 = π/4
        // and pitch is 0. That gives y = w = sin(π/4) = √0.5.
        GameObject.FindGameObjectWithTag("Stone").transform.position = new Vector3(5, 0, 0);
        GameObject.Find("Player").SetActive(false);
        Lines("wait 0.2");
        Assert.True(Shown("Arrow") && Shown("cameraButton"));
        Quaternion facing = Get<Transform>("Arrow").rotation;
        Assert.Equal(MathF.Sqrt(0.5f), facing.y, 4);
        Assert.Equal(MathF.Sqrt(0.5f), facing.w, 4);
    }

    /// <summary>
    /// Each row gives level, stored progress, pickup tag, number of triggers needed, and the
    /// progress expected afterwards. Level 1 from progress 1 raises it to 2, while replaying level
    /// 1 from progress 5 is expected to leave 5.
    /// </summary>
    [Theory]
    [InlineData(1, 1, "Stone", 20, 2)]
    [InlineData(1, 5, "Stone", 20, 5)]
    [InlineData(9, 9, "Stone", 20, 10)]
    [InlineData(4, 4, "Brick", 10, 5)]
    [InlineData(10, 10, "Brick", 10, 10)]
    [InlineData(5, 5, "sand", 2, 6)]
    [InlineData(3, 3, "gaintblock", 1, 4)]
    [InlineData(6, 6, "woodbox", 1, 7)]
    [InlineData(8, 8, "cementBox", 1, 9)]
    public void PickupsCompleteTheLevelAndStoreProgressOnlyForTheStoredLevel(int level, int progress, string tag, int pickups, int stored)
    {
        StartLevel(level, progress);
        // A level starts at timeScale 0, as the pause test shows, so it is resumed first and the
        // dialog's stop of time can be seen.
        Lines("call Pause false");
        for (int i = 1; i < pickups; i++)
        {
            Lines("trigger " + tag);
        }
        Assert.False(Shown("LevelCompleteDialog"));
        Assert.Equal(1, Time.timeScale);
        Lines("trigger " + tag);
        Assert.True(Shown("LevelCompleteDialog"));
        Assert.Equal(0, Time.timeScale);
        Assert.False(Get<AudioSource>("Gameplay").enabled);
        Assert.True(Get<AudioSource>("LevelCompleteSound").isPlaying);
        // Delivered is expected only for levels that need a single pickup.
        Assert.Equal(pickups == 1, Shown("Delivered"));
        Assert.Equal(stored, PlayerPrefs.GetInt("LevelComplete"));
    }

    [Fact]
    public void PauseStopsTimeAndSoundAndResumeUndoesIt()
    {
        StartLevel(1);
        Assert.Equal(0, Time.timeScale);
        Lines("call Pause false");
        Assert.Equal(1, Time.timeScale);
        Lines("call Pause true");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("PausePanel"));
        Assert.True(Get<AudioSource>("Gameplay").mute);
        Assert.False(Get<AudioSource>("Gameplay").enabled);
        Lines("call Pause false");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("PausePanel"));
        Assert.False(Get<AudioSource>("Gameplay").mute);
        Assert.True(Get<AudioSource>("Gameplay").enabled);
        // Exceptions thrown inside scripts are logged through Debug.Log with their type name, so
        // none may appear during pause and resume.
        Assert.Equal(0, Count("Exception"));
    }

    [Fact]
    public void RestartNextlevelAndMainMenuLoadTheirScenes()
    {
        StartLevel(9);
        GameObject before = GameObject.Find("LevelManager");
        Lines("call Restart", "wait 0.1");
        // Restart rebuilds scene 3, so a new LevelManager instance is expected, with the same
        // level shown again.
        Assert.NotSame(before, GameObject.Find("LevelManager"));
        Assert.True(Shown("Level9"));
        // From level 9, the first Nextlevel reaches 10, and the second is expected to leave
        // selectedIndex at 10.
        Lines("call Nextlevel", "wait 0.1", "call Nextlevel", "wait 0.1");
        Assert.Equal(10, PlayerPrefs.GetInt("selectedIndex"));
        Assert.True(Shown("Level10"));
        Lines("call MainMenu");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void GetVehicleTagsItAndGivesItToTheCamera()
    {
        StartLevel(1);
        Lines("call GetVehicle Dumper");
        Assert.Equal("Maincar", GameObject.Find("Dumper").tag);
        Assert.Same(Get<Transform>("Dumper"), Get<CameraController>("Camera").target);
    }

    [Fact]
    public void OnlyAnUntaggedLoadOnTheGroundFailsTheLevel()
    {
        StartLevel(1);
        Lines("call Pause false");
        // A load tagged Stone touching Plan must not fail the level; only an untagged one does.
        GameObject.Find("Load").tag = "Stone";
        Lines("collide Load Plan");
        Assert.False(Shown("LevelFailDialog"));
        GameObject.Find("Load").tag = "Untagged";
        Lines("collide Load Plan");
        Assert.True(Shown("LevelFailDialog"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TheAgentFollowsItsTarget()
    {
        StartLevel(1);
        // After one frame, the agent's destination is expected to match the player's new position.
        GameObject.Find("Player").transform.position = new Vector3(3, 0, 4);
        Lines("wait 0.1");
        Assert.Equal(new Vector3(3, 0, 4), Get<NavMeshAgent>("Agent").destination);
    }
}
