/*
 * Posts a difficulty rating and a fun rating for the current map as a form to a PHP endpoint, with
 * the user values taken from PlayerPrefs. Both levels are public fields, so they must be set
 * before upload_rate starts the coroutine. The server's reply is not read.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;
using LitJson;
using System;
using System.Collections.Generic;
public class Upload_rate : MonoBehaviour {
    public int diffculty_level;
    public int fun_level;

    public void upload_rate()
    {
        StartCoroutine(upload());
    }
    IEnumerator upload()
    {
        String map_name = PlayerPrefs.GetString("intent_string", String.Empty);
        String user_name = PlayerPrefs.GetString("user_name", String.Empty);
        String user_jym = PlayerPrefs.GetString("user_jym", String.Empty);
        Dictionary<string, string> mydata = new Dictionary<string, string>();
        mydata.Add("mn", map_name);
        mydata.Add("un", user_name);
        mydata.Add("uj", user_jym);
        // Both levels are sent as decimal integer strings under the keys fl and dl.
        mydata.Add("fl", fun_level.ToString());
        mydata.Add("dl", diffculty_level.ToString());
        using UnityWebRequest webRequest = UnityWebRequest.Post("https://203.0.113.10/game/upload_rate.php", mydata);
        yield return webRequest.Send();
    }
}
