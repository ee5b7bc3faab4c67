// Example host: the objects of the two scenes that the scripts load, as the scene files (not shipped) would hold them.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Index 2 builds the main menu and index 3 the gameplay scene. This has to happen before any
    /// LoadScene call, which looks the builder up directly.
    /// </summary>
    public static void Register()
    {
        SceneManager.builders[2] = MainMenuScene;
        SceneManager.builders[3] = GameplayScene;
    }

    /// <summary>
    /// Each object is made active unless asked otherwise. An inactive object also hides its
    /// children, because activeInHierarchy follows the parent chain.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, string tag = "Untagged", bool active = true)
    {
        GameObject g = new GameObject(name) { tag = tag };
        g.transform.parent = parent;
        g.SetActive(active);
        return g;
    }

    // A field that the scene file would fill, found by name, private serialized ones too.
    static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(script, value);

    static void MainMenuScene()
    {
        MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
        // Only MainMenuPanel starts active; the other four panels are inactive until a script
        // shows them.
        menu.MainMenuPanel = Make("MainMenuPanel");
        menu.LevelSelectionPanel = Make("LevelSelectionPanel", active: false);
        menu.RateUsPanel = Make("RateUsPanel", active: false);
        menu.QuitPanel = Make("QuitPanel", active: false);
        menu.LoadingPanel = Make("LoadingPanel", active: false);
        LoadingScreen loading = menu.LoadingPanel.AddComponent<LoadingScreen>();
        // LoadingScreen and MainMenu hold the same Image instance, so a fill set by either one is
        // seen by both.
        loading.loadingImage = menu.loadingImage = menu.LoadingPanel.AddComponent<Image>();
        Set(loading, "speed", 100f);
        // Child i of LevelUnlock is level i + 1's button, its lock as child 0.
        Transform levels = Make("Levels", menu.LevelSelectionPanel.transform).AddComponent<LevelUnlock>().transform;
        // btns is zero-based, so btns[0] is Level1 and btns[3] is Level4. Each lock starts
        // inactive, and each button gets an Image for its colour and a Button for interactable.
        menu.btns = Enumerable.Range(1, 10).Select(level =>
        {
            GameObject button = Make("Level" + level, levels);
            Make("Lock" + level, button.transform, active: false);
            button.AddComponent<Image>();
            return button.AddComponent<Button>();
        }).ToArray();
    }

    static void GameplayScene()
    {
        GameObject player = Make("Player");
        LevelManagerConstruction manager = Make("LevelManager").AddComponent<LevelManagerConstruction>();
        // Entry level - 1 gives both the name and the tag of that level's pickups, and null means
        // none. Level 3, for example, gets three objects named and tagged gaintblock, while levels
        // 2 and 7 get none.
        string[] pickups = { "Stone", null, "gaintblock", "Brick", "sand", "woodbox", null, "cementBox", "Stone", "Brick" };
        for (int level = 1; level <= 10; level++)
        {
            // All ten areas sit under LevelManager and start inactive, so their pickups cannot be
            // found by tag until one area is shown.
            Transform area = Make("Level" + level, manager.transform, active: false).transform;
            for (int i = 0; pickups[level - 1] != null && i < 3; i++)
            {
                Make(pickups[level - 1], area, pickups[level - 1]).AddComponent<Collider>();
            }
        }
        manager.Player = player;
        manager.Arrow = Make("Arrow");
        manager.Script = manager.Arrow.AddComponent<LookAt>();
        manager.cameraButton = Make("cameraButton");
        manager.objtext = Make("objtext").AddComponent<Text>();
        manager.PausePanel = Make("PausePanel", active: false).transform;
        manager.Gameplay = Make("Gameplay").AddComponent<AudioSource>();
        // Each entry is both an object name and a field of LevelManagerConstruction that Set
        // fills.
        string[] places = { "DumperPosL1", "DumperPosL5", "DumperPosL4", "SteamRollerPosL2", "SteamRollerPosL7", "ExcavatorPosL10", "DumperPosL9" };
        for (int i = 0; i < places.Length; i++)
        {
            Transform place = Make(places[i]).transform;
            // Place i is put at x = 10 * (i + 1), so DumperPosL4 at index 2 lands at (30, 0, 20).
            // The rotation (0, 1, 0, 0) is a half turn about y.
            place.position = new Vector3(10 * (i + 1), 0, 20);
            place.rotation = new Quaternion(0, 1, 0, 0);
            Set(manager, places[i], place);
        }

        VehicleManager vehicles = Make("Vehicles").AddComponent<VehicleManager>();
        vehicles.cam = Make("Camera").AddComponent<CameraController>();
        // These three arrays are read together by index: names gives the object name, fields the
        // manager field, and doors the tag of the door child. For index 4, the object steam_roller
        // fills SteamRoller and gets the child steam_rollerDoor tagged steamrollerdoor.
        string[] names = { "Loader", "Dumper", "Excavator", "Crane", "steam_roller" };
        string[] fields = { "Loader", "Dumper", "Excavator", "Crane", "SteamRoller" };
        string[] doors = { "loaderdoor", "Dumperdoor", "excavatordoor", "cranedoor", "steamrollerdoor" };
        for (int i = 0; i < names.Length; i++)
        {
            GameObject vehicle = Make(names[i], vehicles.transform);
            vehicle.AddComponent<CarAudioController>();
            Make(names[i] + "Door", vehicle.transform, doors[i]);
            Set(manager, fields[i], vehicle.transform);
        }

        // The drop zone starts with an inactive Delivered child, its dialog and slider inactive,
        // and its sound active.
        LevelComplete dropZone = Make("DropZone").AddComponent<LevelComplete>();
        Make("Delivered", dropZone.transform, active: false);
        dropZone.levelCompleteDialog = Make("LevelCompleteDialog", active: false);
        dropZone.slidr = Make("Slider", active: false).AddComponent<Slider>();
        dropZone.LevelCompleteSound = Make("LevelCompleteSound").AddComponent<AudioSource>();

        GameCompleteScript gameComplete = Make("GameComplete").AddComponent<GameCompleteScript>();
        gameComplete.levelFailDialog = Make("LevelFailDialog", active: false);
        // The Load object is untagged, and it holds the GameComplete script that its
        // checkdropedsurface reports to.
        Make("Load").AddComponent<checkdropedsurface>().gamecond = gameComplete;
        // The ground's tag Plan is what a collide line names as the other side of a contact.
        Make("Ground", tag: "Plan");

        GameObject agent = Make("Agent");
        agent.AddComponent<NavMeshAgent>();
        // The agent is given the player's transform as its target.
        agent.AddComponent<SampleAgent>().target1 = player.transform;
    }
}
