/*
 * Runs the main menu. It sets up progress on first run, shows ads and logs analytics events,
 * highlights the chosen level button, switches panels, saves the chosen level to "selectedIndex"
 * and loads build index 3. The gameplay level manager reads that key and shares Packge_name for
 * its store link.
 */
using ConsoliDLL;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public Image loadingImage;
    public GameObject LevelSelectionPanel;  
    public GameObject MainMenuPanel;
    
    public GameObject RateUsPanel;
    public GameObject QuitPanel;
    public GameObject LoadingPanel;

    Image image;

    public Button[] btns;
    
    /// <summary>
    /// Static, so it keeps its value across scene loads. Start shows the interstitial once and then
    /// clears it.
    /// </summary>
    public static bool MainMenuAdd;

    int z = 0;
    public const string Packge_name = "com.CALLATRO.drive.airport.trucks";

    void Start()
    {        
        z = 0;
        Time.timeScale = 1;
        Debug.Log("levelComp" + PlayerPrefs.GetInt("LevelComplete"));
        // PlayerPrefs returns 0 for a missing key, so on first run level 1 becomes both unlocked
        // and selected.
        if (PlayerPrefs.GetInt("LevelComplete") == 0)
        {
            PlayerPrefs.SetInt("LevelComplete", 1);
            PlayerPrefs.SetInt("selectedIndex", 1);

        }
        ConsoliAds.Instance.ShowBanner(0);
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "Banner Add");

        if (MainMenuAdd)
        {
            ConsoliAds.Instance.ShowInterstitial(5);
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "Main Menu interstatial Add");
            MainMenuAdd = false;
        }

    }


    void Update()
    {

        // Escape shows an exit interstitial and opens the quit panel. QuitGAme does the actual
        // quitting.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ConsoliAds.Instance.ShowInterstitial(1);
            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "exit interstatial");
            QuitPanel.SetActive(true);
        }
    }

    public void OnbtnClicked(int index)
    {
        // Resets all ten buttons to white and tints only btns[index] yellow. An index outside 0 to
        // 9 leaves every button white, and btns needs at least ten entries.
        for (int i = 0; i < 10; i++)
        {
            image = btns[i].GetComponent<Image>();
            image.color = new Color(1, 1, 1, 1);
            if (i == index)
            {
                image = btns[index].GetComponent<Image>();
                image.color = new Color(236 / 255f, 216 / 255f, 0, 1);
            }
        }
    }
    /// <summary>
    /// All five panels are hidden first, so the passed panel ends up the only one of them shown.
    /// </summary>
    public void ActivatePanels(GameObject active)
    {
        LoadingPanel.SetActive(false);
        MainMenuPanel.SetActive(false);
        QuitPanel.SetActive(false);
        RateUsPanel.SetActive(false);       
        LevelSelectionPanel.SetActive(false);
        active.SetActive(true);
    }
    public void PlayButtonAdd()
    {
        ConsoliAds.Instance.ShowInterstitial(0);
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, "Level Selection interstatial");
    }
    public void MoreApps()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Caltedor+Studios");
    }

    public void RateUsLink()
    {
        string url = "https://play.google.com/store/apps/details?id=" + Packge_name + "&hl=en";
        Application.OpenURL(url);
    }

    public void SelectedLevel(int num)
    {
        PlayerPrefs.SetInt("selectedIndex", num);
    }

    public void LoadGamePlay()
    {
        SceneManager.LoadScene(3);
        
    }

    public void QuitGAme()
    {
        Application.Quit();
    }
}
