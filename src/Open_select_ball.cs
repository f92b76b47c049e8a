/*
 * Shows the ball selection panel when its button calls click.
 */
using UnityEngine;

public class Open_select_ball : MonoBehaviour
{

    public GameObject select_ball;

    public void click() {
        select_ball.SetActive(true);
    }
}
