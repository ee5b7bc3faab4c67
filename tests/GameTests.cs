using System;
using System.IO;
using UnityEngine;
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
        Console.SetOut(output);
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

    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    [Fact]
    public void FirstLaunchStoresTheFirstLevel()
    {
        Lines("wait 0.1");
        Assert.Equal(1, PlayerPrefs.GetInt("LevelComplete"));
        Assert.Equal(1, PlayerPrefs.GetInt("selectedIndex"));
    }

    [Fact]
    public void SessionFromMainMenuStartsTheChosenLevel()
    {
        Lines("wait 0.1", "call ActivatePanels LevelSelectionPanel", "call SelectedLevel 4", "call LoadGamePlay", "wait 0.1");
        Assert.Equal("Drive loader truck and follow arrow pointer.\n\n Drop the bricks in the dumper truck.", Get<Text>("objtext").text);
    }
}
