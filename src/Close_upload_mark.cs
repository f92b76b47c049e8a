/*
 * Closes the rating panel. When both dropdowns have a choice, it first passes the two choices to
 * Upload_rate on the camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class Close_upload_mark : MonoBehaviour
{
    /// <summary>
    /// 上传评分面板
    /// </summary>
    public GameObject upload_mark_panel;
    /// <summary>
    /// 进入下一关需要拿到相机的脚本
    /// </summary>
    public GameObject main_camera;

    /// <summary>
    /// 对应UI中的2个下拉按钮
    /// </summary>
    public Dropdown diffculty, fun;
    public void close()
    {
        
        int diffculty_level = diffculty.value;
        int fun_level = fun.value;
        // Index 0 counts as no choice. Other indexes are inverted, so index 1 sends 10 and index
        // 10 sends 1.
        if (diffculty_level != 0 && fun_level != 0)
        {
            diffculty_level = 11 - diffculty_level;
            fun_level = 11 - fun_level;
            main_camera.GetComponent<Upload_rate>().fun_level = fun_level;
            main_camera.GetComponent<Upload_rate>().diffculty_level = diffculty_level;
            main_camera.GetComponent<Upload_rate>().upload_rate();
        }
        upload_mark_panel.SetActive(false);
    }
}
