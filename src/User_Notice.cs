/*
 * Shows the server notice at startup, but only to registered players. If any stored account value
 * is missing, it opens the login panel and waits. Update polls until that panel is closed, then
 * fetches the notice once. The reply's code serves as a notice number, and the panel only pops up
 * when it is higher than the number saved in notice_num.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using LitJson;

/// <summary>
/// 用户公告板
/// </summary>
public class User_Notice : MonoBehaviour
{

    /// <summary>
    /// 开启公告栏
    /// </summary>
    public GameObject notice_Object;
    /// <summary>
    /// 公告栏内容
    /// </summary>
    public Text notice_txt;
    /// <summary>
    /// 用户登陆界面
    /// </summary>
    public GameObject login_Object;

    public bool have_user = true;

    private void Start()
    {
        string user_name = PlayerPrefs.GetString("user_name", string.Empty);
        string user_id = PlayerPrefs.GetString("user_id");
        string user_jym = PlayerPrefs.GetString("user_jym");
        // User_login writes all three values together on a successful registration.
        if (user_name.Equals(string.Empty) || user_id.Equals(string.Empty) || user_jym.Equals(string.Empty))
        {
            login_Object.SetActive(true);
            have_user = false;
            return;
        }

        StartCoroutine(Down_notice());
    }

    private IEnumerator Down_notice()
    {
        Dictionary<string, string> mydata = new Dictionary<string, string>();
        using UnityWebRequest webRequest = UnityWebRequest.Post("http://203.0.113.10/QQZC/notice.php", mydata);
        yield return webRequest.Send();
        if (webRequest.isError) { yield break; }

        string json_back = webRequest.downloadHandler.text;
        JsonData jsons_back = JsonMapper.ToObject(json_back);
        int server_notice = (int)jsons_back["code"];
        int my_notice = PlayerPrefs.GetInt("notice_num", 0);
        notice_txt.text = jsons_back["message"].ToString();
        // The text is filled on every fetch, but the panel opens only for a newer number. With
        // server 4 and stored 3 it opens and stores 4, so that notice shows only once.
        if (server_notice > my_notice)
        {
            PlayerPrefs.SetInt("notice_num", server_notice);
            notice_Object.SetActive(true);
        }
    }

    private void Update()
    {
        if (!have_user && !login_Object.activeSelf)
        {
            // Set before the request so the fetch starts once, not every frame.
            have_user = true;
            StartCoroutine(Down_notice());
        }
    }
}
