using UnityEngine;

/// <summary>
/// On "stats": shows and hides the level's menus and keeps the state of play the buttons set.
/// </summary>
public class stats_control: MonoBehaviour {

    // 1 pause_menu, 2 level_up, 3 zoomMinus, 4 zoomPlus, 5 game_over
    public GameObject[] menus;
    public bool isStopped;
    public bool isPause;
    public bool isControl = true;

    void LoadMenu(int no) {
        menus[no].SetActive(true);
    }

    void UnLoadMenu(int no) {
        menus[no].SetActive(false);
    }

    void stopAll() {
        isStopped = true;
    }

    void startAll() {
        isStopped = false;
    }

    void onPause(bool pause) {
        isPause = pause;
    }

    void fpsControl(bool control) {
        isControl = control;
    }

    void reset_values() {
        isStopped = false;
        isPause = false;
        isControl = true;
    }
}
