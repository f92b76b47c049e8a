/*
 * Shows the upload panel object when a button calls open.
 */
using UnityEngine;

public class Open_Upload_button : MonoBehaviour
{
    public GameObject upload_gameObject;

    public void open() {
        upload_gameObject.SetActive(true);
    }
}
