using UnityEngine;

public class Difault_select : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Loads the default sort order when the scene opens.
        GetComponent<Intent_select_sort>().select_sort();
    }
}
