/*
 * Loads the run_game scene, where Map_data reads the map chosen earlier.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Start_game_button : MonoBehaviour
{
    /// <summary>
    /// 开始游戏按钮
    /// </summary>
    public void start_game()
    {
        SceneManager.LoadScene("run_game");
    }
}
