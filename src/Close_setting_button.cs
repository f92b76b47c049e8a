using UnityEngine;

/// <summary>
/// Hides the assigned settings object when its button handler runs.
/// </summary>
public class Close_setting_button : MonoBehaviour {

    public GameObject Setting;

    public void click() {
        Setting.SetActive(false);
    }
}
