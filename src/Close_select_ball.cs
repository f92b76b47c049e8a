using UnityEngine;

/// <summary>
/// Refreshes the shown ball sprite from the saved choice, then hides the selection panel.
/// </summary>
public class Close_select_ball : MonoBehaviour {
    public GameObject select_ball;
    public GameObject ball_image;
    public void click() {
        ball_image.GetComponent<Ball_Image>().Update_ball();
        select_ball.SetActive(false);
    }
}
