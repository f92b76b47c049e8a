/*
 * Toggles background music. The visible icon shows the state, turning it off pauses the
 * AudioSource, and turning it on plays the AudioSource only if it is not already playing.
 */
using UnityEngine;

public class Bgm_open_close_button : MonoBehaviour {
    public GameObject bgm_open_view;
    public GameObject bgm_close_view;
    public GameObject bgm_gameObject;

    public void click() {
        if (bgm_open_view.activeSelf)
        {
            bgm_open_view.SetActive(false);
            bgm_close_view.SetActive(true);
            bgm_gameObject.GetComponent<AudioSource>().Pause();
        }
        else
        {
            bgm_open_view.SetActive(true);
            bgm_close_view.SetActive(false);
            if ( !bgm_gameObject.GetComponent<AudioSource>().isPlaying)
            {
                bgm_gameObject.GetComponent<AudioSource>().Play();
            }
        }
    }
}
