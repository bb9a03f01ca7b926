/*
 * Drives the main menu by pressing its buttons: each screen slides to the target point while the
 * others stay put and Back slides it home, the volume sliders set mixer levels, and Escape leads
 * from game to menu to quitting.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    [Fact]
    public void EachButtonBringsItsScreenToTheTargetAndBackReturns()
    {
        Play.Boot(0);
        Play.Do("wait 0.02");
        MenuManager menu = Object.FindObjectOfType<MenuManager>();
        // The on-screen spot a shown screen moves to: the screen point of world (0, -1).
        Vector3 target = Camera.main.WorldToScreenPoint(new Vector3(0, -1, 0));
        string[] buttons = { "How To Play", "Settings", "Credits" };
        GameObject[] screens = { menu.howToPlayScreen, menu.settingsScreen, menu.creditsScreen };
        // Resting positions, taken before any press, to check that screens not chosen stay put.
        Vector3[] rest = System.Array.ConvertAll(screens, s => s.transform.position);
        for (int i = 0; i < screens.Length; i++)
        {
            Play.Do("press " + buttons[i], "wait 2");
            for (int j = 0; j < screens.Length; j++)
            {
                Assert.True(Vector3.Distance(screens[j].transform.position, i == j ? target : rest[j]) < 1, buttons[i] + " left " + screens[j].name);
            }
            Play.Do("press Back", "wait 2");
            Assert.True(Vector3.Distance(screens[i].transform.position, rest[i]) < 1);
            Assert.True(Vector3.Distance(menu.mainMenuScreen.transform.position, target) < 1);
        }
    }

    [Fact]
    public void VolumeSlidersSetTheMixerInDecibels()
    {
        Play.Boot(0);
        string output = Play.Output("press Settings", "slide Master 0.5", "slide Effects 0.1", "slide Music 0.25");
        // Slider values become 20·log10(v) dB: 0.5 gives -6.02, 0.1 gives -20.00 and 0.25 gives
        // -12.04.
        Assert.Contains("Mixer: Master -6.02 dB", output);
        Assert.Contains("Mixer: Effects -20.00 dB", output);
        Assert.Contains("Mixer: Music -12.04 dB", output);
    }

    [Fact]
    public void PlayLoadsTheGameEscapeReturnsToTheMenuAndQuitsThere()
    {
        Play.Boot(0);
        Play.Do("press Play");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(Object.FindObjectOfType<CardManager>());
        Play.Do("key Escape");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        // Escape in the game scene goes back to the menu without stopping the engine; the second
        // Escape, in the menu, stops it.
        Assert.True(Engine.running);
        Play.Do("key Escape");
        Assert.False(Engine.running);
    }
}
