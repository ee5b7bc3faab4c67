/*
 * Decides when a level is complete from what this object's trigger touches. Stone, Brick and sand
 * hits fill a progress slider, while gaintblock, woodbox and cementBox hits finish the level at
 * once. Completion shows the dialog, pauses time and calls MuteSound. It then raises the saved
 * "LevelComplete" value only when the selected level equals the value cached in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;
using DG.Tweening;
public class LevelComplete : MonoBehaviour
{
    public GameObject levelCompleteDialog;
    int count;
    public Slider slidr;
    /// <summary>
    /// Only the Stone branch checks this flag. Completion through any slider-based branch sets it
    /// false, which stops further stone collection.
    /// </summary>
    bool Startcollect;
    public AudioSource LevelCompleteSound;
    AudioSource[] allSources;
    /// <summary>
    /// Read once in Start and not refreshed after SetInt calls in this scene, so every comparison
    /// uses the value stored at scene load.
    /// </summary>
    int unlockedLevel;
    private void Start()
    {
        MainMenu.MainMenuAdd = true;
        Startcollect = true;
        unlockedLevel = PlayerPrefs.GetInt("LevelComplete");
        ConsoliAds.Instance.HideBanner();
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Stone" && Startcollect == true)
        {
            count++;
            slidr.gameObject.SetActive(true);
            // Each stone adds 0.05, so the bar needs twenty stones to go from 0 to 1.
            slidr.value += 0.05f;
            // Slider clamps its value to maxValue, so with a maximum of 1 the bar stops there and
            // this equality test decides completion.
            if (slidr.value == 1)
            {
                Startcollect = false;
                slidr.gameObject.SetActive(false);
                levelCompleteDialog.SetActive(true);
                MuteSound();
                // A time scale of zero halts physics and scaled updates, so no further trigger
                // hits arrive while the dialog is open.
                Time.timeScale = 0;
                // Progress is written only when the player is on the newest unlocked level. For
                // example, stored 9 and selected 9 writes 10, while replaying level 3 leaves the
                // save untouched.
                if (PlayerPrefs.GetInt("selectedIndex") == unlockedLevel)
                {
                    if (PlayerPrefs.GetInt("selectedIndex") == 9)
                    {
                        PlayerPrefs.SetInt("LevelComplete", 10);
                    }
                    if(PlayerPrefs.GetInt("selectedIndex") == 1)
                    {
                        PlayerPrefs.SetInt("LevelComplete", 2);
                    }
                 
                }
                else
                {
                    // Returning here skips the reset below, so the slider keeps its full value.
                    return;
                }
                slidr.value = 0;
            }
        }
        if(other.tag == "gaintblock")
        {
            // Enables the first child of this object and hides the touched block, so it can't
            // trigger again.
            transform.GetChild(0).gameObject.SetActive(true);
            other.gameObject.SetActive(false);
            levelCompleteDialog.SetActive(true);
            MuteSound();
            Time.timeScale = 0;
            if (PlayerPrefs.GetInt("selectedIndex") == unlockedLevel)
            {
                PlayerPrefs.SetInt("LevelComplete", 4);
            }
            else
            {
                return;
            }
        }
        if(other.tag == "Brick")
        {
             count++;
            slidr.gameObject.SetActive(true);
            // Each brick adds 0.1, so ten bricks fill the bar.
            slidr.value += 0.1f;
            if (slidr.value == 1)
            {
                Startcollect = false;
                slidr.gameObject.SetActive(false);
                levelCompleteDialog.SetActive(true);
                MuteSound();
                Time.timeScale = 0;
                if (PlayerPrefs.GetInt("selectedIndex") == unlockedLevel)
                {
                    if (PlayerPrefs.GetInt("selectedIndex") == 4)
                    {
                        PlayerPrefs.SetInt("LevelComplete", 5);
                    }
                    if(PlayerPrefs.GetInt("selectedIndex") == 10)
                    {
                        PlayerPrefs.SetInt("LevelComplete", 10);
                    }
                  
                }
                else
                {
                    return;
                }
                slidr.value = 0;
            }
        }
        if (other.tag == "sand")
        {
            count++;
            slidr.gameObject.SetActive(true);
            // Each sand hit adds half the bar, so two hits complete it.
            slidr.value += 0.5f;
            if (slidr.value == 1)
            {
                Startcollect = false;
                slidr.gameObject.SetActive(false);
                levelCompleteDialog.SetActive(true);
                MuteSound();
                Time.timeScale = 0;
                if (PlayerPrefs.GetInt("selectedIndex") == unlockedLevel)
                {
                    PlayerPrefs.SetInt("LevelComplete", 6);
                }
                else
                {
                    return;
                }
                slidr.value = 0;
            }
        }
        if (other.tag == "woodbox")
        {
            transform.GetChild(0).gameObject.SetActive(true);
            other.gameObject.SetActive(false);
            levelCompleteDialog.SetActive(true);
            MuteSound();
            Time.timeScale = 0;
            if (PlayerPrefs.GetInt("selectedIndex") == unlockedLevel)
            {
                PlayerPrefs.SetInt("LevelComplete", 7);
            }
            else
            {
                return;
            }
        }
        if (other.tag == "cementBox")
        {
            transform.GetChild(0).gameObject.SetActive(true);
            other.gameObject.SetActive(false);
            levelCompleteDialog.SetActive(true);
            MuteSound();
            Time.timeScale = 0;
            if (PlayerPrefs.GetInt("selectedIndex") == unlockedLevel)
            {
                PlayerPrefs.SetInt("LevelComplete", 9);
            }
            else
            {
                return;
            }
        }
    }
    /// <summary>
    /// Disables every active AudioSource in the scene, then re-enables the completion sound, so
    /// that sound plays alone even if it was in the disabled list.
    /// </summary>
    private void MuteSound()
    {
        allSources = FindObjectsOfType<AudioSource>();
        foreach (AudioSource a in allSources)
        {
            a.enabled = false;
        }
        LevelCompleteSound.enabled = true;
        LevelCompleteSound.Play();
        // Placing the ad and analytics calls here means every completion path, slider or instant,
        // fires them.
        ConsoliAds.Instance.ShowInterstitial(2);
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete , "LevelComplete gameplay");
    }
}
