/*
 * Drives the game through Game.Start, Game.Tap and Game.Press and checks the lines the engine
 * prints, matched by regular expressions, plus the saved preferences. xUnit makes a new JobTests
 * instance for each test, and the constructor points PlayerPrefs at a fresh temporary file and
 * captures Console output. Engine, Time, Input and PlayerPrefs are static and shared by every
 * test, so parallel runs are disabled to keep them from interleaving. Timings are read from the
 * time stamp that begins each printed line.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the start does, with prefs of its own.
public class JobTests {
    readonly StringWriter output = new StringWriter();

    public JobTests() {
        PlayerPrefs.path = Path.GetTempFileName();
        Console.SetOut(output);
    }

    // What the last word printed, or the start where there is none.
    string Taps(params string[] words) {
        Game.Start();
        foreach (string word in words) {
            // Output is cleared before each tap, so the result holds only the last tap's lines.
            // With no words, it holds everything printed since the constructor ran.
            output.GetStringBuilder().Clear();
            Game.Tap(word);
        }
        return output.ToString();
    }

    static (float, int, string) Sound() {
        // Returns the listener volume, the saved "sound" pref and the sound button's icon name.
        return (AudioListener.volume, PlayerPrefs.GetInt("sound"), GameObject.Find("sound").GetComponent<GUITexture>().texture.name);
    }

    [Fact]
    public void AdsStartWithTheMainMenu() {
        Assert.Matches("(?s)Unity Ads initialised.*Chartboost interstitial at HomeScreen.*AdMob banner.*AdMob interstitial requested", Taps());
    }

    [Fact]
    public void PlayShowsTheInterstitialAfter2sThenLevel1() {
        Match m = Regex.Match(Taps("play"), @"(\S+) sound click at \(0, 1, -10\)(?s).*\n(\S+) AdMob interstitial shown\n(\S+) made loading.*level 1 loaded");
        // Group 1 is the click, group 2 the interstitial and group 3 the loading object. The times
        // are printed to two decimals, so the 2 s and 2.5 s gaps are checked within 0.1 s.
        Assert.Equal(2, float.Parse(m.Groups[2].Value) - float.Parse(m.Groups[1].Value), 0.1);
        Assert.Equal(2.5, float.Parse(m.Groups[3].Value) - float.Parse(m.Groups[1].Value), 0.1);
    }

    [Fact]
    public void SoundTurnsOffAndOnAndIsSaved() {
        Assert.Contains("sound click", Taps("sound"));
        Assert.Equal((0f, 1, "pressPlay"), Sound());
        Game.Tap("sound");
        Assert.Equal((1f, 0, "normalPlay"), Sound());
        // The pref is written straight to the file. Taps() then reloads level 0, so the sound
        // button must pick up sound=1 when it starts.
        File.WriteAllText(PlayerPrefs.path, "sound=1");
        Taps();
        Assert.Equal((0f, 1, "pressPlay"), Sound());
        Game.Tap("sound");
        Assert.Equal((1f, 0, "normalPlay"), Sound());
    }

    [Theory]
    [InlineData("pause", "LoadMenu.1.*shown pause_menu.*stopAll.*onPause.True.*fpsControl.False.*Unity Ads shown")]
    [InlineData("pause resume", "click.*Unity Ads initialised.*startAll.*onPause.False.*fpsControl.True.*hidden pause_menu")]
    [InlineData("pause retry", "click.*hidden pause_menu.*reset_values.*fpsControl.True.*made loading.*level 1 loaded")]
    [InlineData("game_over retry", "click.*hidden game_over.*reset_values.*fpsControl.True.*made loading.*level 1 loaded")]
    [InlineData("pause menu", "reset_values.*made loading.*click at \\(1, 1, 1\\).*level 0 loaded")]
    [InlineData("level_up menu", "made loading.*reset_values.*click at.*level 0 loaded")]
    [InlineData("game_over menu", "reset_values.*made loading.*click at.*level 0 loaded")]
    [InlineData("shoot", "grenadeLauncherFIre to RPG.*made grenade")]
    [InlineData("zoom", "shown zoomMinus.*shown zoomPlus.*sound zoom at \\(0, 1, 0\\).*Zoom to Player.*view 30")]
    [InlineData("zoom zoom", "hidden zoomMinus.*hidden zoomPlus.*sound zoom at.*Zoom to Player.*view 60")]
    [InlineData("zoom zoomPlus", "ZoomAdjust.1. to Player.*view 25.*sound zoom at")]
    [InlineData("zoom zoomMinus", "ZoomAdjust.-1. to Player.*view 35.*sound zoomDelta at")]
    public void TheLevelsButtons(string words, string pattern) {
        // Each case is prefixed with play, so level 1 is loaded before its own words are tapped.
        Assert.Matches("(?s)" + pattern, Taps(("play " + words).Split(' ')));
    }

    [Fact]
    public void RetryFromGameOverSetsFullSpeed() {
        Taps("play", "game_over");
        // Half speed is set after game_over, so retry must restore timeScale to 1.
        Time.timeScale = 0.5f;
        Game.Tap("retry");
        Assert.Equal(1, Time.timeScale);
    }

    [Theory]
    [InlineData("", 1)]
    [InlineData("grade=I", 0)]
    public void NextStaysInTheLevelUnlessGradeI(string prefs, int level) {
        File.WriteAllText(PlayerPrefs.path, prefs);
        Assert.Matches("(?s)hidden level_up.*reset_values.*fpsControl.True", Taps("play", "level_up", "next"));
        Assert.Equal(level, Application.loadedLevel);
    }

    [Fact]
    public void NothingFiresZoomsOrPausesWhileAnOverlayIsOpen() {
        Taps("play", "zoom", "game_over");
        output.GetStringBuilder().Clear();
        foreach (string word in new[] { "shoot", "zoom", "zoomPlus", "pause" }) Game.Tap(word);
        // "message" starts every line SendMessage prints, so its absence means no button sent
        // anything.
        Assert.DoesNotContain("message", output.ToString());
    }

    [Fact]
    public void ATouchThatEndsOffItsButtonDoesNothing() {
        Taps("play");
        Game.Press(TouchPhase.Began, Game.Center("pause"));
        // x = -1 lies left of every pixelInset, since all of them start at x ≥ 0, so the touch
        // ends off every button.
        Game.Press(TouchPhase.Ended, new Vector2 { x = -1 });
        Game.Run(1);
        // Find returns null for a hidden object, and null converts to false.
        Assert.False(GameObject.Find("pause_menu"));
    }
}
