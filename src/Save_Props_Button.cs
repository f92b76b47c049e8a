/*
 * Saves the editor's props without marking a level to run, using the Props component on prop_lsit.
 */
using UnityEngine;

public class Save_Props_Button : MonoBehaviour {

    public GameObject prop_lsit;
    private Props props;
    // Use this for initialization
    void Start () {
        props = prop_lsit.GetComponent<Props>();
    }

    public void Save_Props() {
        props.Save_Props(false);
    }
}
