/*
 * Holds one online map's details. Clicking shows them on the notice panel, stores the map as the
 * one to play and asks the rank panel to load its ranking.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Intent_button : MonoBehaviour {

    public string map_name;
    public string title;
    public string map_user;
    public float diffculty_level;
    public float fun_level;
    public float play_nums;
    public float average;
    public GameObject tishi_ban;

    public GameObject rank_ban;

    public void Start() {
        
    }

    public void click() {
        tishi_ban.transform.Find("Map_name").GetComponent<Text>().text = map_name;
        tishi_ban.transform.Find("Map_more_data").GetComponent<Text>().text = "制作者：" + map_user + "\n有趣度：" + fun_level + "\n难度：" + diffculty_level + "\n挑战人次" + play_nums + "\n平均成绩" + average;
        // intent_local 0 marks an online map, as opposed to the 1 that Save_Run_Button sets for a
        // local one.
        PlayerPrefs.SetInt("intent_local", 0);
        PlayerPrefs.SetString("intent_string", map_name);
        PlayerPrefs.SetString("intent_map_title", title);
        rank_ban.GetComponent<Query_rank>().load_rank(map_name);
    }
}
