/*
 * Button handler that activates the Setting panel object.
 */
using UnityEngine;

public class Open_setting_button : MonoBehaviour
{
    public GameObject Setting;
    public void click()
    {
        Setting.SetActive(true);
    }
}
