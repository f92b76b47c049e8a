/*
 * Saves the level, marks it to run, flags the run as local and switches to the run_game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Save_Run_Button : MonoBehaviour {
    public GameObject prop_lsit;
    private Props props;
    // Use this for initialization
    void Start()
    {
        props = prop_lsit.GetComponent<Props>();
    }

    public void Save_Run() {
        props.Save_Props(true);
        //如果为true，那载入的是本地地图
        PlayerPrefs.SetInt("intent_local", 1);
        SceneManager.LoadScene("run_game");
    }
}
