/*
 * Scales the current prop repeatedly while the button is held, adding k to the x scale and c to
 * the y scale. Pointer down starts a timer, Update steps each time more than 0.1 seconds pass, and
 * pointer up or leaving the button stops it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Scale_Prop_Button : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public GameObject prop_lsit;
    private Props props;
    public float k;
    public float c;

    private bool isDown;
    private float lastIsDownTime;
    private float delay = 0.1f;
    // Use this for initialization
    void Start () {
        props = prop_lsit.GetComponent<Props>();
    }

    public void Scale_Prop() {
        props.Scale_now_prop(c,k);
    }

    /// <summary>
    /// Reset code 2 restores only the scale, to 0.2 on x and y.
    /// </summary>
    public void ReScale_Prop() {
        props.Reset_prop(2);
    }

    // Update is called once per frame
    void Update () {
        if (isDown && Time.time - lastIsDownTime > delay)
        {
            lastIsDownTime = Time.time;
            Scale_Prop();
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // The press itself does not scale; the first step comes after the delay, so a brief tap
        // changes nothing.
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
