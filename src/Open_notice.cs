/*
 * On click, posts an empty form to the notice endpoint. When the reply arrives, it fills the
 * notice text from the message field and shows the notice panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using UnityEngine.Networking;
using UnityEngine.UI;

public class Open_notice : MonoBehaviour
{

    /// <summary>
    /// 公告界面物体
    /// </summary>
    public GameObject notice_gameObject;
    /// <summary>
    /// 公告文本
    /// </summary>
    public Text notice_text;
    /// <summary>
    /// 打开公告按钮
    /// </summary>
    public void click()
    {
        StartCoroutine(down_notice());
    }

    private IEnumerator down_notice()
    {
        Dictionary<string, string> mydata = new Dictionary<string, string>();
        using UnityWebRequest webRequest = UnityWebRequest.Post("http://203.0.113.10/QQZC/notice.php", mydata);
        yield return webRequest.Send();
        // A failed request leaves the panel hidden. The reply code is not checked here, unlike in
        // User_Notice.
        if (webRequest.isError) { yield break; }

        string json_back = webRequest.downloadHandler.text;
        JsonData jsons_back = JsonMapper.ToObject(json_back);
        notice_text.text = jsons_back["message"].ToString();
        notice_gameObject.SetActive(true);
    }
}
