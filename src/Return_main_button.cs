/*
 * Returns to the scene at build index 1, which Loading_game also loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Return_main_button : MonoBehaviour {
    public void return_main() {
        SceneManager.LoadScene(1);
    }
}
