using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 点击再次冒险来加载场景，可重置数据
/// </summary>
public class Re_start : MonoBehaviour
{
    /// <summary>
    /// 点击再次冒险按钮
    /// </summary>
    public void re_start() {
        // Reloading the scene resets all run state, including timer and ball.
        SceneManager.LoadScene("run_game");
    }
}
