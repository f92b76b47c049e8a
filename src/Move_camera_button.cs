/*
 * A click shifts the main camera by (x, y) world units. While the pointer is held down, a doubled
 * step repeats every 0.2 seconds until the pointer is released or leaves the button.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Move_camera_button : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public int x;
    public int y;
    public Camera main_camera;
    bool isDown = false;
    float lastIsDownTime;
    float delay = 0.2f;

    public void click()
    {
        move_camera(x, y);
    }
    public void move_camera(int move_x, int move_y)
    {
        main_camera.transform.position += new Vector3(move_x, move_y, 0);
    }

    void Update()
    {
        // For x = 1 and a press at 5.0 seconds, the camera moves 2 units on the first frame after
        // 5.2 seconds, then again after each later 0.2-second gap.
        if(isDown && Time.time - lastIsDownTime > delay)
        {
            lastIsDownTime = Time.time;
            move_camera(x * 2, y * 2);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isDown = true;
        lastIsDownTime = Time.time;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDown = false;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isDown = false;
    }
}
