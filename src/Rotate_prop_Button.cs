/*
 * Rotates the current prop by z degrees repeatedly while the button is held. Pointer down starts a
 * timer, Update calls Rotate_now_prop each time more than 0.1 seconds pass, and pointer up or
 * leaving the button stops it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Rotate_prop_Button : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{

    public GameObject prop_lsit;
    private Props props;
    public int z;

    private bool isDown;
    private float lastIsDownTime;
    private float delay = 0.1f;


    // Use this for initialization
    void Start () {
        props = prop_lsit.GetComponent<Props>();
    }

    public void Rotate_Prop() {
        props.Rotate_now_prop(z);
    }

    /// <summary>
    /// Reset code 3 clears only the rotation.
    /// </summary>
    public void ReRotate_Prop() {
        props.Reset_prop(3);
    }

    // Update is called once per frame
    void Update()
    {
        if (isDown && Time.time - lastIsDownTime > delay)
        {
            lastIsDownTime = Time.time;
            Rotate_Prop();
        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        // The press itself does not rotate; the first step comes after the delay, so a brief tap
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
