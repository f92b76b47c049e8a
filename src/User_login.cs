/*
 * Registers a player name with the server. user_login starts a request only when none is running.
 * A reply with code 101 stores the name, returned id and check string in PlayerPrefs and shows a
 * success notice; after one second, Update hides the login panel. Any other reply shows the error
 * notice and allows another try.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using LitJson;

public class User_login : MonoBehaviour
{

    /// <summary>
    /// 用户登陆界面对象
    /// </summary>
    public GameObject zcmb;
    /// <summary>
    /// 输入的用户名
    /// </summary>
    public Text Text_user_name;
    /// <summary>
    /// 错误提示界面
    /// </summary>
    public GameObject cmtishi;
    /// <summary>
    /// 成功信息提示界面
    /// </summary>
    public GameObject success_tishi;
    /// <summary>
    /// 请求登陆中标志
    /// </summary>
    bool is_logoning;
    /// <summary>
    /// 是否登陆成功
    /// </summary>
    bool is_logon_success;
    /// <summary>
    /// 开始登陆时间
    /// </summary>
    float start_time;

    /// <summary>
    /// 点击确认登陆按钮，只有在没有向服务器提交登陆信息时才能触发
    /// </summary>
    public void user_login() {
        if (!is_logoning)
        {
            StartCoroutine(Login());
        }
    }

    private IEnumerator Login()
    {
        // Set before the request, so repeated clicks while it runs start nothing.
        is_logoning = true;
        string user_name = Text_user_name.text;

        Dictionary<string, string> mydata = new Dictionary<string, string>();
        mydata.Add("name", user_name);

        using UnityWebRequest webRequest = UnityWebRequest.Post("https://203.0.113.10/QQZC/new_user.php", mydata);
        yield return webRequest.Send();
        if (webRequest.isError)
        {
            // On a network error the flag is cleared so the player can retry; no notice is shown.
            is_logoning = false;
            yield break;
        }

        string json_back = webRequest.downloadHandler.text;
        JsonData jsons_back = JsonMapper.ToObject(json_back);
        int code = (int)jsons_back["code"];
        if (code == 101)
        {
            JsonData data = jsons_back["data"];
            PlayerPrefs.SetString("user_name", user_name);
            PlayerPrefs.SetString("user_id", data["id"].ToString());
            PlayerPrefs.SetString("user_jym", data["jym"].ToString());
            success_tishi.SetActive(true);
            start_time = Time.time;
            // is_logoning stays true after success, so later clicks are ignored.
            is_logon_success = true;
        }
        else
        {
            cmtishi.SetActive(true);
            is_logoning = false;
        }
    }

    private void Update()
    {
        // Once more than a second has passed since success, the panel is set inactive every frame.
        if (is_logon_success && Time.time - start_time > 1)
        {
            zcmb.SetActive(false);
        }
    }
}
