using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The scripts share static state (PlayerPrefs, Time, their own statics): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    [Fact]
    public void FirstLaunchStoresTheFirstLevel()
    {
        PlayerPrefs.DeleteAll();
        SceneManager.builders[2] = () => new GameObject("MainMenu").AddComponent<MainMenu>();
        SceneManager.LoadScene(2);
        PlayerLoop.Frame(0.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelComplete"));
        Assert.Equal(1, PlayerPrefs.GetInt("selectedIndex"));
    }
}
