/*
 * Switches to the create_game scene when its button handler is called.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class Create_map_button : MonoBehaviour {
    public void caeate_map() {
        SceneManager.LoadScene("create_game");
    }
}
