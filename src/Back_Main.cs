using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 点击退出游戏按钮调用
/// </summary>
public class Back_Main : MonoBehaviour
{
    /// <summary>
    /// 退出按钮执行的动作
    /// </summary>
    public void back_main()
    {
        // Loading by name needs a scene called "main" in the build settings.
        SceneManager.LoadScene("main");
    }
}
