/*
 * Marks the chosen ball in a selection list by showing the Text child under the child named after
 * that ball. The choice is kept in PlayerPrefs under ball_name, with the child named ball used
 * when nothing is stored.
 */
using UnityEngine;

public class Slect_ball : MonoBehaviour
{
    private void Start()
    {
        //拿到用户上一次选择的小球名
        string old_ball_name = PlayerPrefs.GetString("ball_name", string.Empty);
        //如果是默认设置，那么获取默认小球名
        if (old_ball_name.Equals(string.Empty))
        {
            old_ball_name = "ball";
        }
        //给默认小球打开箭头
        gameObject.transform.Find(old_ball_name).Find("Text").gameObject.SetActive(true);
    }
    /// <summary>
    /// The old marker must be hidden before ball_name is overwritten, because the previous name is
    /// only known from PlayerPrefs. Every name must match a child object.
    /// </summary>
    public void slect(string new_ball_name)
    {
        //拿到用户上一次选择的小球名
        string old_ball_name = PlayerPrefs.GetString("ball_name", string.Empty);
        //如果是默认设置，那么获取默认小球名
        if (old_ball_name.Equals(string.Empty))
        {
            old_ball_name = "ball";
        }
        //给上一次选择小球关闭箭头
        gameObject.transform.Find(old_ball_name).Find("Text").gameObject.SetActive(false);
        //本地保存小球名
        PlayerPrefs.SetString("ball_name", new_ball_name);
        //给新选择小球开启箭头
        gameObject.transform.Find(new_ball_name).Find("Text").gameObject.SetActive(true);
    }
}
