/*
 * Removes the named level from the '#'-separated self_create_game list, deletes its stored JSON
 * and refreshes the list view.
 */
using UnityEngine;

public class Delete_local_map_button : MonoBehaviour {
    public string map_name;
    public GameObject local_maps_list;
    public void delete() {
        if (map_name.Equals(string.Empty))
        {
            return;
        }

        string all_game_string = PlayerPrefs.GetString("self_create_game", string.Empty);
        string[] all_game_string_split = all_game_string.Split('#');

        string new_game_string = string.Empty;

        // Starting at 1 skips the empty part before the first '#', and the rebuilt string keeps
        // that leading '#' format.
        for (int i = 1; i < all_game_string_split.Length; i++)
        {
            if (all_game_string_split[i].Equals(map_name))
            {
                PlayerPrefs.DeleteKey(map_name);
                continue;
            }
            new_game_string = new_game_string + "#" + all_game_string_split[i];
        }
        PlayerPrefs.SetString("self_create_game", new_game_string);

        local_maps_list.GetComponent<Load_local_map>().load_map_list();

        // Clearing the name makes a second click do nothing until a new name is set.
        map_name = string.Empty;
    }
}
