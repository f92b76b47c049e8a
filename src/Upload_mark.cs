/*
 * Stores a float score and posts it as a form to a PHP endpoint, together with the map and user
 * values held in PlayerPrefs. When the reply is JSON whose code is 105, it shows a message in
 * upload_text. Set_mark must be called before upload, or the posted score is the field's default
 * of zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Networking;
using System;
using LitJson;
using System.Collections.Generic;

public class Upload_mark : MonoBehaviour {
    public Text upload_text;
    float mark;

    public void Set_mark(float time)
    {
        mark = time;
    }

    public void upload()
    {
        StartCoroutine(Upload_time());
    }

    IEnumerator Upload_time()
    {
        // Missing PlayerPrefs keys fall back to empty strings, which are still sent.
        String map_name = PlayerPrefs.GetString("intent_string", String.Empty);
        String user_name = PlayerPrefs.GetString("user_name",String.Empty);
        String user_jym = PlayerPrefs.GetString("user_jym", String.Empty);
        Dictionary<string,string> mydata = new Dictionary<string,string>();
        mydata.Add("mn",map_name);
        mydata.Add("un",user_name);
        mydata.Add("uj",user_jym);
        // The float is turned into text with its default ToString formatting under the current
        // culture.
        mydata.Add("ti",""+mark);

        using UnityWebRequest webRequest = UnityWebRequest.Post("https://203.0.113.10/game/upload_mark.php", mydata);
        yield return webRequest.Send();

        if (webRequest.isError)
        {
        }
        else
        {
            string content = webRequest.downloadHandler.text;
            JsonData js = JsonMapper.ToObject(content);

            int code = (int)js["code"];

            if (code == 105)
            {
                upload_text.text = "成绩上传成功";
            }
        }
    }

}
