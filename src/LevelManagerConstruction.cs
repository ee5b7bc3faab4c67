/*
 * Sets up one construction level in the gameplay scene from the saved "selectedIndex" value, and
 * handles the level's pause, restart, next-level, menu and store-page buttons. Start enables the
 * child root for that index, then LevelStart places vehicles, writes the objective text, picks the
 * LookAt target and fills each used vehicle's fuel. Start then freezes time until Pause(false),
 * Restart or Nextlevel sets timeScale back to 1. Update shows the arrow and camera button only
 * while Player is inactive. Both branches of Pause share the allSources array, so resuming
 * re-enables only the sources captured by the last pause.
 */
using ConsoliDLL;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelManagerConstruction : MonoBehaviour
{
    /// <summary>
    /// Copied from MainMenu's constant when the component is created; only RateUs uses it, to build
    /// the store page address.
    /// </summary>
    string packageName = global::MainMenu.Packge_name;

    public Text objtext;
    public GameObject Player, Arrow, cameraButton;
    /// <summary>
    /// Spawn points for LevelStart. A level that moves a vehicle copies the matching Transform's
    /// position onto the vehicle root, and level 4 also copies its rotation.
    /// </summary>
    public Transform DumperPosL1, DumperPosL5, DumperPosL4, SteamRollerPosL2, SteamRollerPosL7, ExcavatorPosL10, DumperPosL9;
    public Transform PausePanel;

    /// <summary>
    /// Values run from 1 to 10, so each case label matches the 1-based "selectedIndex" saved by the
    /// menu. Any other stored value falls through to the default case.
    /// </summary>
    private enum LevelNum
    {
        Level1 = 1, Level2, Level3, Level4, Level5, Level6, Level7, Level8, Level9, Level10,
    }

    /// <summary>
    /// Vehicle roots that LevelStart turns on or off, so each level enables only the vehicles it
    /// uses.
    /// </summary>
    public Transform Loader, Dumper, Excavator, Crane, SteamRoller;
    
    /// <summary>
    /// LevelStart points this component's target at the level's objective object.
    /// </summary>
    public LookAt Script;

    public AudioSource Gameplay;
    /// <summary>
    /// Starts as an empty array rather than null, so a Pause(false) before any Pause(true) loops
    /// over nothing instead of throwing.
    /// </summary>
    AudioSource[] allSources = new AudioSource[0];
    void Start()
    {
        // Children of this object are per-level roots in level order, so a selectedIndex of 3
        // enables child 2. selectedIndex must be between 1 and the child count, because GetChild
        // throws on an out-of-range index.
        transform.GetChild(PlayerPrefs.GetInt("selectedIndex") - 1).gameObject.SetActive(true);
        // Runs after the level root is enabled, so tagged objects under it are already active.
        // FindGameObjectWithTag and GameObject.Find return only active objects.
        LevelStart();
        // Freezes time-scaled movement and physics steps once setup is done. In this class, only
        // Pause(false), Restart and Nextlevel set timeScale back to 1.
        Time.timeScale = 0;
        ConsoliAds.Instance.HideBanner();
    }


    void Update()
    {

        // Checked every frame, so the arrow and camera button follow any change to Player's active
        // state: hidden while Player is active, shown while it is not.
        if (Player.activeSelf == true)
        {
            cameraButton.SetActive(false);
            Arrow.SetActive(false);
        }
        else
        {
            Arrow.SetActive(true);
            cameraButton.SetActive(true);
        }
    }

    /// <summary>
    /// Every case follows the same steps. It may move a vehicle root to a spawn point, then sets
    /// the objective text and the LookAt target, and toggles the five vehicle roots. Last, it sets
    /// MaxFuel and currentFuel to the same value so the vehicle starts with a full tank. A vehicle
    /// is reached by finding its door object by tag and taking the door's parent, and that parent
    /// must carry the CarAudioController.
    /// </summary>
    void LevelStart()
    {
        
        // Reads the key again rather than keeping Start's value. PlayerPrefs returns 0 when the
        // key is missing.
        switch(PlayerPrefs.GetInt("selectedIndex")) {
            case (int)LevelNum.Level1:

              
                // The door must already be active when this line runs, because tag lookup skips
                // inactive objects. Dumper.SetActive(true) only comes a few lines below.
                GameObject.FindGameObjectWithTag("Dumperdoor").transform.parent.transform.position = DumperPosL1.position;
                objtext.text = "Drive wheel loader truck and follow Arrow pointer.\n \nDump stones in the dumper truck.";
                Script.target = GameObject.FindGameObjectWithTag("Stone").transform;
                Loader.gameObject.SetActive(true);
                Dumper.gameObject.SetActive(true);
                Excavator.gameObject.SetActive(false);
                Crane.gameObject.SetActive(false);
                SteamRoller.gameObject.SetActive(false);
                // The dumper gets 130 and the loader 200 here, and each value goes into both
                // MaxFuel and currentFuel, so both vehicles start full.
                GameObject.FindGameObjectWithTag("Dumperdoor").transform.parent.transform.GetComponent<CarAudioController>().MaxFuel = 130;
                GameObject.FindGameObjectWithTag("Dumperdoor").transform.parent.transform.GetComponent<CarAudioController>().currentFuel = 130;

                
                GameObject.FindGameObjectWithTag("loaderdoor").transform.parent.transform.GetComponent<CarAudioController>().MaxFuel = 200;
                GameObject.FindGameObjectWithTag("loaderdoor").transform.parent.transform.GetComponent<CarAudioController>().currentFuel = 200;
                break;
            case (int)LevelNum.Level2:
                // Levels 2 and 7 share their text, target and dumper fuel of 130. They differ only
                // in the roller's spawn point (SteamRollerPosL2 against SteamRollerPosL7) and the
                // roller's fuel (330 against 380).
                GameObject.FindGameObjectWithTag("steamrollerdoor").transform.parent.transform.position = SteamRollerPosL2.position;
                objtext.text = "Drive dumper truck towards road roller.\n \n Drive road roller and repair the Runway.";
                // Looked up by object name, not by tag, so the scene object must keep the exact
                // name "steam_roller".
                Script.target = GameObject.Find("steam_roller").transform;
                Loader.gameObject.SetActive(false);
                Dumper.gameObject.SetActive(true);
                Excavator.gameObject.SetActive(false);
                Crane.gameObject.SetActive(false);
                SteamRoller.gameObject.SetActive(true);

                GameObject.FindGameObjectWithTag("Dumperdoor").transform.parent.transform.GetComponent<CarAudioController>().MaxFuel = 130;
               
                GameObject.FindGameObjectWithTag("steamrollerdoor").transform.parent.transform.GetComponent<CarAudioController>().MaxFuel = 330;

                GameObject.FindGameObjectWithTag("Dumperdoor").transform.parent.transform.GetComponent<CarAudioController>().currentFuel = 130;

                GameObject.FindGameObjectWithTag("steamrollerdoor").transform.parent.transform.GetComponent<CarAudioController>().currentFuel = 330;

                break;
            // The crane levels 3, 6 and 8 move no vehicle. They differ only in objective text,
            // target tag and crane fuel (280, 410 and 250).
            case (int)LevelNum.Level3:              
                objtext.text = "Drive crane and drop the gaint blocks at the construction site.";
                Script.target = GameObject.FindGameObjectWithTag("gaintblock").transform;
                Loader.gameObject.SetActive(false);
                Dumper.gameObject.SetActive(false);
                Excavator.gameObject.SetActive(false);
                Crane.gameObject.SetActive(true);
                SteamRoller.gameObject.SetActive(false);
                GameObject.FindGameObjectWithTag("cranedoor").transform.parent.transform.GetComponent<CarAudioController>().MaxFuel = 280;
                GameObject.FindGameObjectWithTag("cranedoor").transform.parent.transform.GetComponent<CarAudioController>().currentFuel = 280;
                break;
            case (int)LevelNum.Level4:
                // This is the only case that also copies the spawn point's rotation. Every other
                // case keeps the vehicle's rotation from the scene.
                GameObject.FindGameObjectWithTag("Dumperdoor").transform.parent.transform.position = DumperPosL4.position;
                GameObject.FindGameObjectWithTag("Dumperdoor").transform.parent.transform.rotation = DumperPosL4.rotation;
                objtext.text = "Drive loader truck and follow arrow pointer.\n\n Drop the bricks in the dumper truck.";
                Script.target = GameObject.FindGameObjectWithTag("Brick").transform;
                Loader.gameObject.SetActive(true);
                Dumper.gameObject.SetActive(true);
                Excavator.gameObject.SetActive(false);
                Crane.gameObject.SetActive(false);
                SteamRoller.gameObject.SetActive(false);
                GameObject.FindGameObjectWithTag("Dumperdoor").transform.parent.transform.GetComponent<CarAudioController>().MaxFuel = 130;
                
                GameObject.FindGameObjectWithTag("loaderdoor").transform.parent.transform.GetComponent<CarAudioController>().MaxFuel = 160;

                GameObject.FindGameObjectWithTag("Dumperdoor").transform.parent.transform.GetComponent<CarAudioController>().currentFuel = 130;

                GameObject.FindGameObjectWithTag("loaderdoor").transform.parent.transform.GetComponent<CarAudioController>().currentFuel = 160;
                break;
            case (int)LevelNum.Level5:
                objtext.text = "Drive Excavator and follow arrow pointer.\n\n Drop the sand ain the dumper truck.";
                // The dumper moves to DumperPosL5 and gets 180 fuel, instead of the 130 used in
                // most dumper levels.
                GameObject.FindGameObjectWithTag("Dumperdoor").transform.parent.transform.position = DumperPosL5.position;
                Script.target = GameObject.FindGameObjectWithTag("sand").transform;
                Loader.gameObject.SetActive(false);
                Dumper.gameObject.SetActive(true);
                Excavator.gameObject.SetActive(true);
                Crane.gameObject.SetActive(false);
                SteamRoller.gameObject.SetActive(false);
                GameObject.FindGameObjectWithTag("Dumperdoor").transform.parent.transform.GetComponent<CarAudioController>().MaxFuel = 180;
                GameObject.FindGameObjectWithTag("excavatordoor").transform.parent.transform.GetComponent<CarAudioController>().MaxFuel = 250;

                GameObject.FindGameObjectWithTag("Dumperdoor").transform.parent.transform.GetComponent<CarAudioController>().currentFuel = 180;
                GameObject.FindGameObjectWithTag("excavatordoor").transform.parent.transform.GetComponent<CarAudioController>().currentFuel = 250;
                break;
            case (int)LevelNum.Level6:
                objtext.text = "Drive crane and drop the wooden boxes at the construction site.";
                Script.target = GameObject.FindGameObjectWithTag("woodbox").transform;
                Loader.gameObject.SetActive(false);
                Dumper.gameObject.SetActive(false);
                Excavator.gameObject.SetActive(false);
                Crane.gameObject.SetActive(true);
                SteamRoller.gameObject.SetActive(false);

                
                GameObject.FindGameObjectWithTag("cranedoor").transform.parent.transform.GetComponent<CarAudioController>().MaxFuel = 410;
               
                GameObject.FindGameObjectWithTag("cranedoor").transform.parent.transform.GetComponent<CarAudioController>().currentFuel = 410;
                break;
            case (int)LevelNum.Level7:
                GameObject.FindGameObjectWithTag("steamrollerdoor").transform.parent.transform.position = SteamRollerPosL7.position;
                objtext.text = "Drive dumper truck towards road roller.\n \n Drive road roller and repair the Runway.";
                Script.target = GameObject.Find("steam_roller").transform;
                Loader.gameObject.SetActive(false);
                Dumper.gameObject.SetActive(true);
                Excavator.gameObject.SetActive(false);
                Crane.gameObject.SetActive(false);
                SteamRoller.gameObject.SetActive(true);


                GameObject.FindGameObjectWithTag("Dumperdoor").transform.parent.transform.GetComponent<CarAudioController>().MaxFuel = 130;

                GameObject.FindGameObjectWithTag("steamrollerdoor").transform.parent.transform.GetComponent<CarAudioController>().MaxFuel = 380;

                GameObject.FindGameObjectWithTag("Dumperdoor").transform.parent.transform.GetComponent<CarAudioController>().currentFuel = 130;

                GameObject.FindGameObjectWithTag("steamrollerdoor").transform.parent.transform.GetComponent<CarAudioController>().currentFuel = 380;

                break;
            case (int)LevelNum.Level8:
                objtext.text = "Drive crane and drop the cement at the construction site.";
                Script.target = GameObject.FindGameObjectWithTag("cementBox").transform;
                Loader.gameObject.SetActive(false);
                Dumper.gameObject.SetActive(false);
                Excavator.gameObject.SetActive(false);
                Crane.gameObject.SetActive(true);
                SteamRoller.gameObject.SetActive(false);
                GameObject.FindGameObjectWithTag("cranedoor").transform.parent.transform.GetComponent<CarAudioController>().MaxFuel = 250;
                GameObject.FindGameObjectWithTag("cranedoor").transform.parent.transform.GetComponent<CarAudioController>().currentFuel = 250;
                break;
            case (int)LevelNum.Level9:
                // Same text and stone target as level 1, but the dumper is placed at DumperPosL9
                // and the loader gets 150 fuel instead of 200.
                objtext.text = "Drive loader truck and follow Arrow pointer.\n \nDump stones in the dumper truck.";
                GameObject.FindGameObjectWithTag("Dumperdoor").transform.parent.transform.position = DumperPosL9.position;
                Script.target = GameObject.FindGameObjectWithTag("Stone").transform;
                Loader.gameObject.SetActive(true);
                Dumper.gameObject.SetActive(true);
                Excavator.gameObject.SetActive(false);
                Crane.gameObject.SetActive(false);
                SteamRoller.gameObject.SetActive(false);
                GameObject.FindGameObjectWithTag("Dumperdoor").transform.parent.transform.GetComponent<CarAudioController>().MaxFuel = 130;
             
                GameObject.FindGameObjectWithTag("loaderdoor").transform.parent.transform.GetComponent<CarAudioController>().MaxFuel = 150;

                GameObject.FindGameObjectWithTag("Dumperdoor").transform.parent.transform.GetComponent<CarAudioController>().currentFuel = 130;
                GameObject.FindGameObjectWithTag("loaderdoor").transform.parent.transform.GetComponent<CarAudioController>().currentFuel = 150;
                break;
            case (int)LevelNum.Level10:
                // The root found through the "loaderdoor" tag is placed at ExcavatorPosL10 while
                // Excavator stays disabled. The dumper gets 250 fuel and the loader 130.
                GameObject.FindGameObjectWithTag("loaderdoor").transform.parent.transform.position = ExcavatorPosL10.position;
                objtext.text = "Drive dumper truck and follow Arrow pointer.\n \nDump bricks in the dumper truck.";
                Script.target = GameObject.FindGameObjectWithTag("Brick").transform;
                Loader.gameObject.SetActive(true);
                Dumper.gameObject.SetActive(true);
                Excavator.gameObject.SetActive(false);
                Crane.gameObject.SetActive(false);
                SteamRoller.gameObject.SetActive(false);
                GameObject.FindGameObjectWithTag("Dumperdoor").transform.parent.transform.GetComponent<CarAudioController>().MaxFuel = 250;
               
                GameObject.FindGameObjectWithTag("loaderdoor").transform.parent.transform.GetComponent<CarAudioController>().MaxFuel = 130;

                GameObject.FindGameObjectWithTag("Dumperdoor").transform.parent.transform.GetComponent<CarAudioController>().currentFuel = 250;
                GameObject.FindGameObjectWithTag("loaderdoor").transform.parent.transform.GetComponent<CarAudioController>().currentFuel = 130;
                break;
            // Handles any stored value not matched above. It repeats level 1's placement and text,
            // but gives the loader 180 fuel instead of 200 and finds the target by the name
            // "Stone" rather than by tag.
            default:
                GameObject.FindGameObjectWithTag("Dumperdoor").transform.parent.transform.position = DumperPosL1.position;
                objtext.text = "Drive wheel loader truck and follow Arrow pointer.\n \nDump stones in the dumper truck.";
                Script.target = GameObject.Find("Stone").transform;
                Loader.gameObject.SetActive(true);
                Dumper.gameObject.SetActive(true);
                Excavator.gameObject.SetActive(false);
                Crane.gameObject.SetActive(false);
                SteamRoller.gameObject.SetActive(false);

                GameObject.FindGameObjectWithTag("Dumperdoor").transform.parent.transform.GetComponent<CarAudioController>().MaxFuel = 130;
                
                GameObject.FindGameObjectWithTag("loaderdoor").transform.parent.transform.GetComponent<CarAudioController>().MaxFuel = 180;

                GameObject.FindGameObjectWithTag("Dumperdoor").transform.parent.transform.GetComponent<CarAudioController>().currentFuel = 130;

                GameObject.FindGameObjectWithTag("loaderdoor").transform.parent.transform.GetComponent<CarAudioController>().currentFuel = 180;
                break;
        }
       
    }

    /// <summary>
    /// Pausing stops time, shows the panel and disables every AudioSource found at that moment,
    /// keeping them in allSources. Resuming re-enables exactly that stored set, so a source that
    /// appears after the pause keeps its own state.
    /// </summary>
    public void Pause(bool p)
    {
        if (p)
        {
            Time.timeScale = 0;
            PausePanel.gameObject.SetActive(true);
            // FindObjectsOfType skips inactive objects, so sources on objects that are inactive at
            // pause time are not captured and are not re-enabled on resume.
            allSources = GameObject.FindObjectsOfType<AudioSource>();
            foreach (AudioSource s in allSources)
            {
                s.enabled = false;
            }

            // Muting covers Gameplay even when the search above did not capture it, and the resume
            // branch clears the mute again.
            Gameplay.mute = true;
        }
        else
        {
            Time.timeScale = 1;
            PausePanel.gameObject.SetActive(false);
            Gameplay.mute = false;
            foreach (AudioSource s in allSources)
            {
                s.enabled = true;
            }
        }
    }

    public void MainMenu()
    {
        // Loads by build index, so the scene order in the build settings decides which scene
        // opens.
        SceneManager.LoadScene(2);
    }

    public void Restart()
    {
        // timeScale is static and outlives the scene, so it is reset here. LoadScene completes on
        // the next frame, so this line still runs.
        SceneManager.LoadScene(3);
        Time.timeScale = 1;
    }

    public void Nextlevel()
    {
        // Advances the saved level and clamps it at 10. From 9 the index becomes 10, and from 10
        // the sum 11 is clamped back to 10, so the last level is replayed. LevelComplete is not
        // changed here.
        int t = PlayerPrefs.GetInt("selectedIndex") + 1;
        if (t > 10)
        {
            PlayerPrefs.SetInt("selectedIndex", 10);
        }
        else
        {
            PlayerPrefs.SetInt("selectedIndex", t);
        }
        SceneManager.LoadScene(3);
        Time.timeScale = 1;
    }

    public void RateUs()
    {
        // Builds the store page address from the package name plus an English language parameter.
        string url = "https://play.google.com/store/apps/details?id=" + packageName + "&hl=en";
        Application.OpenURL(url);
    }

    public void PauseLeveRestartAdd()
    {
        // Shows the interstitial at placement 4 and logs a progression Start event. It does not
        // reload the scene; Restart is a separate method.
        ConsoliAds.Instance.ShowInterstitial(4);
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "On Pause Restart");
    }
}
