/*
 * A click nudges the current prop by (x, y). While the pointer is held down, a move five times as
 * large repeats every 0.2 seconds until the pointer is released or leaves the button. ReMove_Prop
 * calls Props.Reset_prop with 1.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Move_Prop_Button : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public GameObject prop_lsit;
    Props props;
    public float x;
    public float y;
    bool isDown = false;
    float lastIsDownTime;
    float delay = 0.2f;
    // Start is called before the first frame update
    void Start()
    {
        props = prop_lsit.GetComponent<Props>();
    }

    public void Move_Prop()
    {
        props.Move_now_prop(x, y);
    }
    public void ReMove_Prop()
    {
        props.Reset_prop(1);
    }

    void Update()
    {
        // The first repeat only happens once more than delay has passed since the press.
        if (isDown && Time.time - lastIsDownTime > delay)
        {
            lastIsDownTime = Time.time;
            props.Move_now_prop(x * 5,y * 5);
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
