/*
 * Sets the camera's orthographic size to the slider value, which zooms the view.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scale_Camera : MonoBehaviour {

    public Camera main_camera;
    public Slider slider;

    public void scale_camera() {
        main_camera.orthographicSize = slider.value;
    }
}
