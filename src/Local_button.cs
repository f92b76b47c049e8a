/*
 * Acts as one entry in the local-map list. Start finds the action buttons three levels up. A click
 * stores the entry's label as the chosen local map in PlayerPrefs and gives that name to the edit
 * and delete buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class Local_button : MonoBehaviour
{

    /// <summary>
    /// 开始游戏按钮
    /// </summary>
    public Start_game_button start_Game;
    /// <summary>
    /// 编辑地图按钮
    /// </summary>
    public Editor_map_button editor_Map;
    /// <summary>
    /// 删除本地地图按钮
    /// </summary>
    public Delete_local_map_button delete_map;

    /// <summary>
    /// 初始化，拿到相应按钮物体
    /// </summary>
    private void Start()
    {
        // Assumes the entry sits three transforms below the object that holds the Start_Game,
        // Editor_map and Delete_local_map children.
        start_Game = transform.parent.parent.parent.Find("Start_Game").GetComponent<Start_game_button>();
        editor_Map = transform.parent.parent.parent.Find("Editor_map").GetComponent<Editor_map_button>();
        delete_map = transform.parent.parent.parent.Find("Delete_local_map").GetComponent<Delete_local_map_button>();
    }

    /// <summary>
    /// 本地地图按钮——设置地图名
    /// </summary>
    public void Set_local_string()
    {
        string _local_string = transform.Find("Text").GetComponent<Text>().text;
        // intent_local = 1 makes Map_data and Play_game in the game scene read the map named by
        // local_string.
        PlayerPrefs.SetInt("intent_local", 1);
        PlayerPrefs.SetString("local_string", _local_string);
        editor_Map.Set_map_name(_local_string);
        delete_map.map_name = _local_string;
    }
}
