using UnityEngine;

public class Rest_Upload_map : MonoBehaviour
{

    /// <summary>
    /// 父面板
    /// </summary>
    public GameObject this_parent;
    /// <summary>
    /// 上传提示画面
    /// </summary>
    public GameObject upload_tishi;
    /// <summary>
    /// 上传按钮
    /// </summary>
    public GameObject upload_button;

    /// <summary>
    /// 重新排列  调用此方法
    /// </summary>
    public void click()
    {
        // Closes the panel and hint and brings back the upload button so another upload can start.
        this_parent.SetActive(false);
        upload_tishi.SetActive(false);
        upload_button.SetActive(true);
    }
}
