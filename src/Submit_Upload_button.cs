/*
 * Checks the entered map name and title before handing them to Upload_map.
 */
using UnityEngine;
using UnityEngine.UI;

public class Submit_Upload_button : MonoBehaviour
{
    /// <summary>
    /// 给上传地图物体提供的参数
    /// </summary>
    public Text map_name, map_title;
    /// <summary>
    /// 上传地图物体
    /// </summary>
    public GameObject gameobject_upload_map;

    public void submit_upload() {
        string map_name = this.map_name.text;
        string map_title = this.map_title.text;
        // Names must be 2 to 9 characters long and titles at most 20. Any other input returns with
        // no feedback.
        if (map_name.Equals(string.Empty) || map_name.Length < 2 || map_name.Length > 9)
        {
            return;
        }
        if (map_title.Length > 20)
        {
            return;
        }
        gameobject_upload_map.GetComponent<Upload_map>().upload_map(map_name, map_title);
    }
}
