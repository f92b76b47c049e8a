/*
 * Creates and plays the background music once after the loading scene, keeps it in a static field
 * and hands it to the music toggle button.
 */
using UnityEngine;

public class Load_audio : MonoBehaviour {
    public GameObject bgm_button;
    public static GameObject bgm_audio;

    // Use this for initialization
    void Start () {
        int is_start = PlayerPrefs.GetInt("is_start", 0);

        // The flag is cleared right away, so a later return to this scene reuses the stored object
        // instead of creating another.
        if (is_start == 1)
        {
            GameObject a = (GameObject)Resources.Load("Prefabs/Props/audio");

            a = Instantiate<GameObject>(a);
            a.GetComponent<AudioSource>().Play();
            set_audio(a);
            PlayerPrefs.SetInt("is_start", 0);
        }

        bgm_button.GetComponent<Bgm_open_close_button>().bgm_gameObject = bgm_audio;
    }

    private static void set_audio(GameObject gameObject) {
        bgm_audio = gameObject;
    }

    // Update is called once per frame
    void Update () {
		
	}
}
