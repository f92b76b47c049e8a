/*
 * Fills this object with one button per locally saved level name, read from the '#'-separated
 * self_create_game key.
 */
using UnityEngine;
using UnityEngine.UI;

public class Load_local_map : MonoBehaviour {

    public Button button;
    // Use this for initialization
    void Start()
    {
        load_map_list();
    }

    public void load_map_list() {
        // Destroy is deferred to frame end, so the indexes stay valid while the old buttons are
        // cleared.
        for (int i = 0; i < this.transform.childCount; i++) {
            Destroy(this.transform.GetChild(i).gameObject);
        }

        string str = PlayerPrefs.GetString("self_create_game", string.Empty);
        string[] str_list = str.Split('#');
        // Index 0 is the empty part before the first '#', so it is skipped.
        for (int i = 1; i < str_list.Length; i++) {
            Button a_button = Instantiate(button);
            a_button.transform.Find("Text").GetComponent<Text>().text = str_list[i];
            a_button.GetComponent<Transform>().SetParent(GetComponent<Transform>(), false);
        }
    }
}
