/*
 * Jumps to a typed page number through Intent_select_sort, then clears the input field.
 */
using UnityEngine;
using UnityEngine.UI;

public class Select_page_button : MonoBehaviour
{

    /// <summary>
    /// 装关卡选择脚本的物体
    /// </summary>
    public GameObject page_object;

    /// <summary>
    /// 匹配页数的输入框文本
    /// </summary>
    public InputField put_page_text;
    /// <summary>
    /// 点击匹配指定页数的按钮
    /// </summary>
    public void click()
    {
        int put_page;
        // Empty or non-numeric text skips the jump, and the field is still cleared. The parsed
        // number goes to select_page unchanged.
        if (!put_page_text.text.Equals(string.Empty) && int.TryParse(put_page_text.text, out put_page))
        {
            page_object.GetComponent<Intent_select_sort>().select_page(put_page);
        }

        put_page_text.text = string.Empty;
    }
}
