/*
 * Closes the upload dialog: click hides this_parent, upload_tishi and upload_panel, and shows
 * upload_button again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Upload_map_close_button : MonoBehaviour {
    public GameObject this_parent;
    public GameObject upload_panel;
    public GameObject upload_tishi;
    public GameObject upload_button;

    public void click()
    {
        this_parent.SetActive(false);
        upload_tishi.SetActive(false);
        upload_button.SetActive(true);
        upload_panel.SetActive(false);
    }
}
