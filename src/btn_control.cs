/*
 * Drives one on-screen GUITexture button. Each frame Update polls all touches and swaps between
 * the normal and pressed images. When a touch ends over the button, it stores the button's name in
 * btn_type and calls perform, gunControl and zoomControl in that order. Those methods choose an
 * action from btn_type and from which overlay objects (pause_menu, game_over, level_up, main)
 * exist right now. They mostly act by sending messages to the objects named stats, Player and RPG.
 * Sound on or off lives in the shared static isSound and is saved in the "sound" pref, where 0
 * means on.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;

public class btn_control: MonoBehaviour {

    /// <summary>
    /// Found once in Start by name. zoomControl and gunControl send to it, so it is null if the
    /// scene has no object named Player.
    /// </summary>
    GameObject player;
    /// <summary>
    /// Set from this object's own guiTexture name on each hit, so it keeps the last touched name
    /// between frames.
    /// </summary>
    string btn_type;
    /// <summary>
    /// Set on the first play tap, and nothing here clears it, so later play taps on this object
    /// start no second coroutine.
    /// </summary>
    bool isLoading;
    public Texture2D normalPlay;
    public Texture2D pressPlay;
    public int no;
    /// <summary>
    /// Static, so every button shares one value and it survives scene loads. The buttons set it
    /// from the saved "sound" pref when they wake.
    /// </summary>
    private static bool isSound = true;
    public AudioClip zoom;
    public AudioClip zoomDelta;

    public int i;

    // Use this for initialization
    void Start() {
        player = GameObject.Find("Player");
    }
    void Awake()
    {
        // GetInt returns 0 for a missing key, so a first launch counts as sound on.
        isSound = PlayerPrefs.GetInt("sound") == 0;
        // A button with no equal to 1 sets full volume when the pref is 0. Otherwise the object
        // named sound mutes. Any other object leaves the volume alone.
        if (PlayerPrefs.GetInt("sound") == 0 && no == 1)
        {
            AudioListener.volume = 1;
        }
        else if (gameObject.name == "sound")
        {
            AudioListener.volume = 0;
        }
        
    }
    // Update is called once per frame
    void Update() {
        // Runs every frame so the sound button's image follows the pref. A touch later in the same
        // frame overrides this texture, because the last assignment wins.
        if (PlayerPrefs.GetInt("sound") == 0 && no == 1)
        {
            guiTexture.texture = normalPlay;
        }
        else if (gameObject.name == "sound")
        {
            guiTexture.texture = pressPlay;
        }

        // Each touch is checked on its own. A touch that ends outside HitTest fires nothing, even
        // if it began on the button.
        if (Input.touchCount > 0) {
            foreach (Touch touch in Input.touches) {
                if (touch.phase == TouchPhase.Began) {
                    if (guiTexture.HitTest(touch.position)) {
                        btn_type = guiTexture.name;
                        guiTexture.texture = pressPlay;
                    }
                }
                if (touch.phase == TouchPhase.Stationary) {
                    if (guiTexture.HitTest(touch.position)) {
                        btn_type = guiTexture.name;
                        guiTexture.texture = pressPlay;
                    }
                }
                if (touch.phase == TouchPhase.Ended) {
                    if (guiTexture.HitTest(touch.position)) {
                        btn_type = guiTexture.name;
                        guiTexture.texture = normalPlay;
                        // All three run on every release. Each branch checks btn_type, so only
                        // the matching one acts.
                        perform();
                        gunControl();
                        zoomControl();
                        
                    }
                }
            }
        }
    }

    private void zoomControl()
    {
        // Zoom steps are ignored while any overlay is present. ZoomAdjust gets +1 for zoomPlus and
        // -1 for zoomMinus.
        if (GameObject.Find("pause_menu") || GameObject.Find("game_over") || GameObject.Find("level_up")) return;
        if (btn_type == "zoomPlus")
        {
            player.SendMessage("ZoomAdjust", 1);
            AudioSource.PlayClipAtPoint(zoom, GameObject.Find("Player").transform.position);
        }
        else if (btn_type == "zoomMinus")
        {
            player.SendMessage("ZoomAdjust", -1);
            AudioSource.PlayClipAtPoint(zoomDelta, GameObject.Find("Player").transform.position);
        }
    }

    private void gunControl() {
        if (btn_type == "shoot") {
            if (GameObject.Find("pause_menu") || GameObject.Find("game_over") || GameObject.Find("level_up")) return;
            GameObject.Find("RPG").SendMessage("grenadeLauncherFIre");
        }

        if (btn_type == "zoom") {
            if (GameObject.Find("pause_menu") || GameObject.Find("game_over") || GameObject.Find("level_up")) return;
            // Works as a toggle: if either step button exists, menus 3 and 4 are unloaded,
            // otherwise they are loaded. The sound and Player's Zoom message run in both cases.
            if (GameObject.Find("zoomMinus") || GameObject.Find("zoomPlus")) {
                GameObject.Find("stats").SendMessage("UnLoadMenu", 3);
                GameObject.Find("stats").SendMessage("UnLoadMenu", 4);
            } else {
                GameObject.Find("stats").SendMessage("LoadMenu", 3);
                GameObject.Find("stats").SendMessage("LoadMenu", 4);
            }

            AudioSource.PlayClipAtPoint(zoom, GameObject.Find("Player").transform.position);
            player.SendMessage("Zoom");
        }
    }

    private void perform() {
        // These blocks are not exclusive and are checked in order. One tap can act in several
        // blocks if several overlays exist together.
        if (GameObject.Find("level_up")) {
            if (btn_type == "menu") {
                Instantiate(Resources.Load("loading"));
                Application.LoadLevel(0);
                GameObject.Find("stats").SendMessage("reset_values");
                click();
            } else if (btn_type == "next") {
                GameObject.Find("stats").SendMessage("UnLoadMenu", 2);
                GameObject.Find("stats").SendMessage("reset_values");
                GameObject.Find("stats").SendMessage("fpsControl", true);
                // Scene 0 loads only when the grade pref is exactly "I". Otherwise the overlay
                // closes and play goes on in the current scene.
                if (PlayerPrefs.GetString("grade") == "I") {
                    Application.LoadLevel(0);
                }
            }
        }

        if (GameObject.Find("pause_menu")) {
            // Reverses each step of the pause block at the end of perform: startAll, onPause
            // false, fpsControl true, then menu 1 unloaded.
            if (btn_type == "resume") {
                click();
                Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
                GameObject.Find("stats").SendMessage("startAll");
                GameObject.Find("stats").SendMessage("onPause", false);
                GameObject.Find("stats").SendMessage("fpsControl", true);
                GameObject.Find("stats").SendMessage("UnLoadMenu", 1);

            } else if (btn_type == "retry") {
                click();
                GameObject.Find("stats").SendMessage("UnLoadMenu", 1);
                GameObject.Find("stats").SendMessage("reset_values");
                GameObject.Find("stats").SendMessage("fpsControl", true);
                Instantiate(Resources.Load("loading"));
                // Reloads whatever scene index is loaded now, not a fixed level.
                Application.LoadLevel(Application.loadedLevel);

            } else if (btn_type == "menu") {
                GameObject.Find("stats").SendMessage("reset_values");
                Instantiate(Resources.Load("loading"));
                Application.LoadLevel(0);
                click();
            }
        }

        if (GameObject.Find("game_over")) {
            if (btn_type == "retry") {
                click();
                GameObject.Find("stats").SendMessage("UnLoadMenu", 5);
                GameObject.Find("stats").SendMessage("reset_values");
                GameObject.Find("stats").SendMessage("fpsControl", true);
                Instantiate(Resources.Load("loading"));
                Application.LoadLevel(Application.loadedLevel);
                // Only this game-over retry path sets Time.timeScale back to 1.
                Time.timeScale = 1;
            } else if (btn_type == "menu") {
                GameObject.Find("stats").SendMessage("reset_values");
                Instantiate(Resources.Load("loading"));
                Application.LoadLevel(0);
                click();
            }
        }

        if (GameObject.Find("main")) {
            // The isLoading check ensures only the first play tap starts the coroutine.
            if (btn_type == "play" && !isLoading) {
                isLoading = true;
                click();

                // The scene load waits 2.5 s in all, with the interstitial shown after 2 s. Only
                // the first tap on play starts it.
                StartCoroutine(ShowAdThenPlay());
            }
            if (btn_type == "sound")
            {
                // Toggles the sound setting. For example, with no pref saved, isSound starts true,
                // so the first tap mutes and saves 1, and the next Awake reads 1 and sets isSound
                // false.
                if (isSound)
                {
                    AudioListener.volume = 0;
                    isSound = false;
                    guiTexture.texture = pressPlay;
                    PlayerPrefs.SetInt("sound", 1);
                    
                }
                else
                {
                    AudioListener.volume = 1;
                    PlayerPrefs.SetInt("sound", 0);
                    isSound = true;
                    guiTexture.texture = normalPlay;
                }
                click();
            }
        }

        // Pause works only when no overlay is open. It loads menu 1, sends stopAll, onPause true
        // and fpsControl false, then shows an ad if one is ready.
        if (btn_type == "pause" && !GameObject.Find("pause_menu") && !GameObject.Find("level_up") && !GameObject.Find("game_over")) {
            GameObject.Find("stats").SendMessage("LoadMenu", 1);
            GameObject.Find("stats").SendMessage("stopAll");
            GameObject.Find("stats").SendMessage("onPause", true);
            GameObject.Find("stats").SendMessage("fpsControl", false);
            if (Advertisement.IsReady()) {
                Advertisement.Show();
            }
        }
    }
    /// <summary>
    /// Runs as a coroutine on this component. It needs an object named Admob that carries the
    /// interstitial component by the time 2 s have passed.
    /// </summary>
    public IEnumerator ShowAdThenPlay()
    {
        yield return new WaitForSeconds(2f);
        GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
        yield return new WaitForSeconds(0.5f);
        Instantiate(Resources.Load("loading"));
        Application.LoadLevel(1);
    }

    private void click() {
        // Plays the click at Launcher's position in scene 1, or at Camera's position in scene 0
        // when main exists. In any other case no sound plays.
        if (GameObject.Find("Launcher") && Application.loadedLevel == 1) {
            AudioSource.PlayClipAtPoint(click_sound, GameObject.Find("Launcher").transform.position);
        } else if (GameObject.Find("main") && Application.loadedLevel == 0) {
            AudioSource.PlayClipAtPoint(click_sound, GameObject.Find("Camera").transform.position);
        }
    }

    /// <summary>
    /// Used only by click. PlayClipAtPoint plays it on a temporary source, so it still plays while
    /// the scene changes.
    /// </summary>
    public AudioClip click_sound;
}
