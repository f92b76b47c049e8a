/*
 * Loads the map for the game scene, choosing the source by the PlayerPrefs intent_local flag. With
 * 1 it reads map text stored locally under the map name. With 0 it shows the uploader title and
 * fetches the text from the server in a coroutine. Either way the text goes to
 * create_props.create_prop, which builds the props. Play_game later calls Get_intent_local to
 * choose between map upload and rating.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using UnityEngine.Networking;
using UnityEngine.UI;

public class Map_data : MonoBehaviour
{

    /// <summary>
    /// 是否是http获取的地图
    /// </summary>
    bool ishttp_map;
    /// <summary>
    /// 创建地图脚本
    /// </summary>
    create_props create_Props;
    /// <summary>
    /// 显示的地图名
    /// </summary>
    public Text map_name_text;
    /// <summary>
    /// 游戏界面地图上传者
    /// </summary>
    public GameObject map_title_text;
    /// <summary>
    /// 地图名
    /// </summary>
    private string map_name = string.Empty;
    /// <summary>
    /// 地图上传者
    /// </summary>
    private string map_title = string.Empty;

    private bool intent_local = true;

    /// <summary>
    /// 接收从PlayerPrefs反序列化的字符串
    /// </summary>
    private string props_str = string.Empty;

    private void Start()
    {

        create_Props = GetComponent<create_props>();
        //区分是读取线上服务器还是编辑器地图
        int intent_local_int = PlayerPrefs.GetInt("intent_local", -1);
        // With no stored flag (-1), neither branch runs, map_name stays empty and intent_local
        // keeps its default of true.
        if (intent_local_int == 1)
        {
            intent_local = true;
            map_name = PlayerPrefs.GetString("local_string", string.Empty);
            //把地图数据拉下来创建道具
            props_str = PlayerPrefs.GetString(map_name, string.Empty);
            create_Props.create_prop(props_str);
            map_name_text.text = map_name;
        }
        //如果是从线上拿的数据还要给个标记标记为线上地图
        else if (intent_local_int == 0)
        {
            intent_local = false;
            map_name = PlayerPrefs.GetString("intent_string", string.Empty);
            map_title_text.SetActive(true);
            map_title_text.GetComponent<Text>().text = PlayerPrefs.GetString("intent_map_title", string.Empty);
            StartCoroutine(Down_map());
        }
        // This also covers the online branch, whose name shows before the download finishes.
        map_name_text.text = map_name;
        
    }
    public bool Get_intent_local()
    {
        return intent_local;
    }

    /// <summary>
    /// 向网站发起请求获取地图文本 DownLoad
    /// </summary>
    /// <returns></returns>
    private IEnumerator Down_map()
    {

        Dictionary<string, string> mydata = new Dictionary<string, string>();
        mydata.Add("mn", map_name);
        using UnityWebRequest webRequest = UnityWebRequest.Post("http://203.0.113.10/QQZC/down_map.php", mydata);
        yield return webRequest.Send();
        // On a network error no props are built and ishttp_map stays false.
        if (webRequest.isError) { yield break; }

        string json_back = webRequest.downloadHandler.text;
        JsonData jsons_back = JsonMapper.ToObject(json_back);
        int code = (int)jsons_back["code"];
        // Only response code 103 has its message read as map text; any other code leaves the scene
        // without props.
        if (code == 103)
        {
            props_str = jsons_back["message"].ToString();
            create_Props.create_prop(props_str);
            ishttp_map = true;
        }
    }

    private void Update()
    {
        //并且是http图才生效
        if (!intent_local && ishttp_map)
        {
        }
    }
}
