/*
 * Opens the create_game scene for a stored map name, writing it under cxbjdt_name first; with no
 * name set, nothing happens.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Editor_map_button : MonoBehaviour {

    private string map_name = string.Empty;

    public void Set_map_name(string name)
    {
        this.map_name = name;
    }

    public void editor_map()
    {
        if (map_name.Equals(string.Empty))
        {
            return;
        }
        PlayerPrefs.SetString("cxbjdt_name", map_name);
        SceneManager.LoadScene("create_game");
    }
}
