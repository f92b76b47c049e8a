/*
 * Forwards a click to Intent_select_sort on page_object; passing true asks for the next page
 * rather than the previous one.
 */
using UnityEngine;
using UnityEngine.UI;

public class Next_page_button : MonoBehaviour
{

    /// <summary>
    /// 装关卡选择脚本的物体
    /// </summary>
    public GameObject page_object;

    /// <summary>
    /// 点击跳转下一页按钮
    /// </summary>
    public void click()
    {
        page_object.GetComponent<Intent_select_sort>().last_or_next_page(true);
    }
}
