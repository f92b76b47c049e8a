/*
 * Uploads the current local map to the server. Start reads the map text stored under local_string
 * and precomputes its MD5 as uppercase hex. upload_map checks that a login name and check string
 * are stored, records the chosen name and title, and starts a coroutine. The coroutine posts
 * everything and swaps the input panel for a success or failure notice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using System.Security.Cryptography;
using LitJson;

public class Upload_map : MonoBehaviour
{
    /// <summary>
    /// 输入数据的ui面板
    /// </summary>
    public GameObject map_upload_data;
    /// <summary>
    /// 上传完成ui
    /// </summary>
    public GameObject map_upload_success_tishi;
    /// <summary>
    /// 上传失败ui
    /// </summary>
    public GameObject map_upload_failed_tishi;
    /// <summary>
    /// 上传中ui
    /// </summary>
    public GameObject map_uploading_tishi;

    string user_name;
    string user_jym;

    /// <summary>
    /// 上传后的map名
    /// </summary>
    string map_name;
    /// <summary>
    /// 上传后的标题名
    /// </summary>
    string map_title;

    /// <summary>
    /// 记录地图信息string
    /// </summary>
    string map_data;
    /// <summary>
    /// 地图信息的md5加密
    /// </summary>
    string map_md5;

    private void Start()
    {
        //获取地图数据
        string map_name = PlayerPrefs.GetString("local_string", string.Empty);
        // The local map_name here is the storage key of the map, not the upload name set later. A
        // missing entry yields an empty string, which is still hashed.
        map_data = PlayerPrefs.GetString(map_name, string.Empty);
        StringBuilder sb = new StringBuilder();
        MD5 md5 = MD5.Create();
        byte[] result = md5.ComputeHash(Encoding.UTF8.GetBytes(map_data));
        for(int i = 0; i < result.Length; i++)
        {
            // X2 gives two uppercase hex digits per byte, so the 16-byte hash becomes a
            // 32-character string.
            sb.Append(result[i].ToString("X2"));
        }
        map_md5 = sb.ToString();


    }
    /// <summary>
    /// 按钮触发
    /// </summary>
    /// <param name="map_name"></param>
    /// <param name="map_title"></param>
    public void upload_map(string map_name, string map_title)
    {
        //防止没有创建账号的人上传
        user_name = PlayerPrefs.GetString("user_name", string.Empty);
        user_jym = PlayerPrefs.GetString("user_jym", string.Empty);
        // Without user_name and user_jym, which User_login stores, nothing is sent and the panels
        // stay as they are.
        if (user_name.Equals(string.Empty) || user_jym.Equals(string.Empty))
        {
            return;
        }
        this.map_name = map_name;
        this.map_title = map_title;
        StartCoroutine(upload());
    }

    private IEnumerator upload()
    {

        Dictionary<string, string> mydata = new Dictionary<string, string>();
        mydata.Add("una", user_name);
        mydata.Add("jym", user_jym);
        mydata.Add("mname", map_name);
        mydata.Add("title", map_title);
        mydata.Add("data", map_data);
        mydata.Add("mm", map_md5);

        using UnityWebRequest webRequest = UnityWebRequest.Post("https://203.0.113.10/QQZC/upload_map.php", mydata);
        yield return webRequest.Send();
        // A network error and any reply code other than 102 both end in the failure notice.
        if (webRequest.isError)
        {
            map_upload_data.SetActive(false);
            map_upload_failed_tishi.SetActive(true);
            yield break;
        }

        string json_back = webRequest.downloadHandler.text;
        JsonData jsons_back = JsonMapper.ToObject(json_back);
        int code = (int)jsons_back["code"];
        if (code == 102)
        {
            //从上传数据UI切换为上传提示UI
            map_upload_data.SetActive(false);
            map_upload_success_tishi.SetActive(true);
        }
        else
        {
            //从上传数据UI切换为上传提示UI
            map_upload_data.SetActive(false);
            map_upload_failed_tishi.SetActive(true);
        }


    }
}
