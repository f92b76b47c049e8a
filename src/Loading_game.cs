/*
 * Sets the is_start flag that Load_audio reads, then loads build scene 1 asynchronously while the
 * slider mirrors the load's progress each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading_game : MonoBehaviour {
    AsyncOperation async;
    public Slider processBar;
    // Use this for initialization
    void Start()
    {
        PlayerPrefs.SetInt("is_start", 1);
        StartCoroutine(loadScene());
    }

    private void Update()
    {
        // Skips frames before the load has started.
        if (async == null)
        {
            return;
        }
        processBar.value = async.progress;
    }

    IEnumerator loadScene() {
        async = SceneManager.LoadSceneAsync(1);
        yield return async; 
    }


}
