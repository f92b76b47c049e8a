/*
 * Fetches and shows a map's leaderboard. load_rank keeps the map name and posts the user id and
 * map name to the rank endpoint. The reply's data object is turned back into JSON text and parsed
 * by JsonUtility into rank_data_list, which is cached for later redraws. update_view rebuilds the
 * child rows from that cache in one of two views: the top list, or the entries just above the
 * player followed by the player's own row. Select_is_self_rank buttons switch between the views,
 * and the reply code decides which view opens first and whether the self-rank button is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// 查询排行榜
/// 储存为键入地图名时再查询，不然太浪费查询次数了
/// 排行榜最多只保存前100个数据，所以一次respon就查完了
/// </summary>
public class Query_rank : MonoBehaviour
{

    #region 排行榜数据格式
    /// <summary>
    /// 单个玩家数据
    /// </summary>
    [System.Serializable]
    private class rank_data
    {
        /// <summary>
        /// user_id
        /// </summary>
        public string ui;
        /// <summary>
        /// user_time
        /// </summary>
        public string ut;
    }
    /// <summary>
    /// 排行榜列表
    /// </summary>
    [System.Serializable]
    private class rank_data_list
    {
        /// <summary>
        /// 生成前100的列表
        /// </summary>
        public rank_data[] fr;
        /// <summary>
        /// 生成我的名次列表
        /// </summary>
        public rank_data[] ur;
        /// <summary>
        /// 用户成绩
        /// </summary>
        public string st;
        /// <summary>
        /// 用户排名
        /// </summary>
        public int sn;
    }
    #endregion

    /// <summary>
    /// 游戏物体里的子物体，用于装单个的排行榜数据，在layout中自动排序
    /// </summary>
    public GameObject rank_data_view;

    /// <summary>
    /// 获取前100的按钮
    /// </summary>
    public Button first_100_button;
    /// <summary>
    /// 获取自己名次的按钮，如果没有数据则打开，不然就关闭
    /// </summary>
    public GameObject self_rank_button;

    /// <summary>
    /// 需要从本地获取用户id
    /// </summary>
    private string user_id;
    /// <summary>
    /// 本地游戏地图名，需要检测到用户输入名称后发起请求
    /// </summary>
    private string map_name;
    /// <summary>
    /// 排行榜总列表
    /// </summary>
    private rank_data_list rank_list_data;

    private void Start()
    {
        // Read once here and sent with every query.
        user_id = PlayerPrefs.GetString("user_id", string.Empty);
    }

    /// <summary>
    /// 加载排行榜
    /// </summary>
    /// <param name="map_name"></param>
    public void load_rank(string map_name)
    {
        // An empty name starts no request and leaves the current rows in place.
        if (!map_name.Equals(string.Empty))
        {
            this.map_name = map_name;
            StartCoroutine(query_rank());
        }
    }

    private void Update()
    {
    }

    /// <summary>
    /// 更新显示
    /// </summary>
    /// <param name="is_self"></param>
    public void update_view(bool is_self)
    {
        //先清空子物体
        for (int i = 0; i < transform.childCount; i++)
        {
            // Destroy takes effect at the end of the frame, so childCount stays fixed during the
            // loop and every existing row is removed.
            Destroy(transform.GetChild(i).gameObject);
        }

        //true是查看自己的名次，所以关闭查看自己名次按钮，打开查看前100按钮
        //false是查看前100，关闭查看前100按钮，打开查看自己名次按钮
        if (!is_self)
        {
            first_100_button.interactable = false;
            self_rank_button.GetComponent<Button>().interactable = true;
            // Rows are numbered by array position, so the first entry shows as 第1名.
            for (int i = 0; i < rank_list_data.fr.Length; i++)
            {
                var rank_data = rank_list_data.fr[i];
                GameObject single_rank = Instantiate(rank_data_view);
                single_rank.transform.GetChild(0).GetComponent<Text>().text = "第" + (i + 1) + "名";
                single_rank.transform.GetChild(1).GetComponent<Text>().text = rank_data.ui;
                single_rank.transform.GetChild(2).GetComponent<Text>().text = rank_data.ut + "秒";
                // Passing false keeps the prefab's local layout, so the layout group orders the
                // rows in insertion order.
                single_rank.GetComponent<Transform>().SetParent(GetComponent<Transform>(), false);
            }
        }
        else
        {
            first_100_button.interactable = true;
            self_rank_button.GetComponent<Button>().interactable = false;
            // ur is walked from last to first, and entry i gets rank sn - i - 1. With sn = 8 and
            // three entries, index 2 shows 5, index 1 shows 6 and index 0 shows 7, just above the
            // player's row at 8.
            for (int i = rank_list_data.ur.Length - 1; i >= 0; i--)
            {
                rank_data rank_data = rank_list_data.ur[i];
                GameObject single_rank = Instantiate(rank_data_view);
                single_rank.transform.GetChild(0).GetComponent<Text>().text = "第" + (rank_list_data.sn - i - 1) + "名";
                single_rank.transform.GetChild(1).GetComponent<Text>().text = rank_data.ui;
                single_rank.transform.GetChild(2).GetComponent<Text>().text = rank_data.ut + "秒";
                single_rank.GetComponent<Transform>().SetParent(GetComponent<Transform>(), false);
            }
            // The player's row is appended last, with 我 as the name and st as the time.
            GameObject single_rank_mine = Instantiate(rank_data_view);
            single_rank_mine.transform.GetChild(0).GetComponent<Text>().text = "第" + rank_list_data.sn + "名";
            single_rank_mine.transform.GetChild(1).GetComponent<Text>().text = "我";
            single_rank_mine.transform.GetChild(2).GetComponent<Text>().text = rank_list_data.st + "秒";
            single_rank_mine.GetComponent<Transform>().SetParent(GetComponent<Transform>(), false);
        }
        
    }

    private IEnumerator query_rank()
    {

        Dictionary<string, string> mydata = new Dictionary<string, string>();
        mydata.Add("ui", user_id);
        mydata.Add("mn", map_name);
        using UnityWebRequest webRequest = UnityWebRequest.Post("http://203.0.113.10/QQZC/query_rank.php", mydata);
        yield return webRequest.Send();
        if (webRequest.isError) { yield break; }

        //先把原本的UI
        for (int i = 0; i < transform.childCount; i++)
        {
            // Rows are cleared as soon as any reply arrives, even one whose code matches neither
            // branch below.
            Destroy(transform.GetChild(i).gameObject);
        }

        string txt = webRequest.downloadHandler.text;
        LitJson.JsonData json_back = LitJson.JsonMapper.ToObject(txt);
        int code = (int)json_back["code"];
        // Code 105 opens the top list and hides the self-rank button. Code 106 opens the player's
        // own view and shows the button.
        if (code == 105)
        {
            self_rank_button.SetActive(false);
            // JsonUtility fills the nested serializable classes by field name, so fr, ur, st and
            // sn must match the reply's keys.
            string data_str = json_back["data"].ToJson();
            rank_list_data = JsonUtility.FromJson<rank_data_list>(data_str);
            update_view(false);
        }
        else if (code == 106)
        {
            self_rank_button.SetActive(true);
            string data_str = json_back["data"].ToJson();
            rank_list_data = JsonUtility.FromJson<rank_data_list>(data_str);
            update_view(true);
        }
    }

}
