// The start: builds each level's objects as Unity would load them, loads level 0, then taps each
// button named on the command line and runs 3 s of frames; level_up and game_over end the level.
using System;
using System.Linq;
using UnityEngine;

public static class Game {
    /// <summary>
    /// Counts the buttons made so far in the current level, so each new button sits 100 pixels
    /// right of the one before; each level builder resets it to 0.
    /// </summary>
    static int buttons;

    public static void Main(string[] words) {
        Start();
        foreach (string word in words) Tap(word);
    }

    public static void Start() {
        Application.levels = new Action[] { Level0, Level1 };
        Application.LoadLevel(0);
        Run(3);
    }

    public static void Run(float seconds) {
        // The loop runs seconds / deltaTime frames, so Run(3) at 1/30 s runs about 90 frames;
        // timeScale changes only how far Time.time moves per frame, not how many frames run.
        for (int frame = 0; frame < seconds / Time.deltaTime; frame++) Engine.Frame();
    }

    public static void Tap(string word) {
        if (word == "level_up" || word == "game_over") {
            // These words press nothing: stats_control.LoadMenu opens menus[2] (level_up) or
            // menus[5] (game_over). This needs level 1 loaded, because otherwise Find("stats")
            // returns null.
            GameObject.Find("stats").SendMessage("LoadMenu", word == "level_up" ? 2 : 5);
        } else {
            // Began and Ended go in separate frames at the same point, so a button sees a whole
            // tap.
            Press(TouchPhase.Began, Center(word));
            Press(TouchPhase.Ended, Center(word));
        }
        Run(3);
    }

    public static Vector2 Center(string button) {
        Rect r = GameObject.Find(button).GetComponent<GUITexture>().pixelInset;
        // For example, the third button of a level has x = 200 and width 80, so its centre is
        // (240, 40).
        return new Vector2 { x = r.x + r.width / 2, y = r.y + r.height / 2 };
    }

    // One frame with a finger at that point.
    public static void Press(TouchPhase phase, Vector2 at) {
        Input.touches = new[] { new Touch { phase = phase, position = at } };
        Engine.Frame();
        // The touches are cleared so that later frames see no finger.
        Input.touches = new Touch[0];
    }

    static GameObject Make(string name, float x = 0, float y = 0, float z = 0) {
        GameObject made = new GameObject(name);
        made.transform.position = new Vector3 { x = x, y = y, z = z };
        return made;
    }

    static GameObject Button(string name, GameObject parent = null) {
        GameObject button = Make(name);
        if (parent) button.transform.parent = parent.transform;
        // In level 1, pause gets x = 0, shoot 100 and zoom 200. zoomMinus and zoomPlus come 11th
        // and 12th, so they get x = 1000 and 1100.
        button.AddComponent<GUITexture>().pixelInset = new Rect { x = 100 * buttons++, width = 80, height = 80 };
        btn_control control = button.AddComponent<btn_control>();
        control.normalPlay = new Texture2D { name = "normalPlay" };
        control.pressPlay = new Texture2D { name = "pressPlay" };
        control.click_sound = new AudioClip { name = "click" };
        control.zoom = new AudioClip { name = "zoom" };
        control.zoomDelta = new AudioClip { name = "zoomDelta" };
        control.no = name == "sound" ? 1 : 0;
        return button;
    }

    static void Level0() {
        buttons = 0;
        Make("main");
        Make("Camera", 0, 1, -10);
        Make("Admob").AddComponent<GoogleMobileAdsDemoScript>();
        Make("ads").AddComponent<AdInit>();
        Button("play");
        Button("sound");
    }

    static void Level1() {
        buttons = 0;
        Make("Player", 0, 1, 0).AddComponent<Camera>().gameObject.AddComponent<zoom_control>();
        Make("RPG", 1, 1, 1).AddComponent<launcher_control>().grenade = (GameObject)Resources.Load("grenade");
        Make("Launcher", 1, 1, 1);
        Button("pause");
        Button("shoot");
        Button("zoom");
        GameObject pause = Make("pause_menu"), levelUp = Make("level_up"), gameOver = Make("game_over");
        Button("resume", pause);
        Button("retry", pause);
        Button("menu", pause);
        Button("next", levelUp);
        Button("menu", levelUp);
        Button("retry", gameOver);
        Button("menu", gameOver);
        stats_control stats = Make("stats").AddComponent<stats_control>();
        stats.menus = new[] { null, pause, levelUp, Button("zoomMinus"), Button("zoomPlus"), gameOver };
        // Skip(1) passes the null at index 0. The overlays start hidden, which also hides their
        // child buttons through activeInHierarchy. So Find("menu") or Find("retry") reaches only
        // the button under whichever overlay is open.
        foreach (GameObject menu in stats.menus.Skip(1)) menu.SetActive(false);
    }
}
