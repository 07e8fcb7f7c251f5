using UnityEngine;

/// <summary>
/// On "RPG": each shot makes one grenade at the launcher.
/// </summary>
public class launcher_control: MonoBehaviour {

    public GameObject grenade;

    void grenadeLauncherFIre() {
        GameObject shot = (GameObject)Instantiate(grenade);
        shot.transform.position = transform.position;
    }
}
