/*
 * Truncates the entered x and y to whole numbers, scales them to world units at a tenth each (1024
 * becomes 102.4), and moves the current prop there.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputSet_Prop_x_y_Button : MonoBehaviour
{
    public InputField prop_x;
    public InputField prop_y;
    public GameObject prop_lsit;
    Props props;
    // Start is called before the first frame update
    void Start()
    {
        props = prop_lsit.GetComponent<Props>();
    }
    public void Apply_Set()
    {
        int px = (int)double.Parse(prop_x.text);
        int py = (int)double.Parse(prop_y.text);
        float x = (float)(px * 0.1);
        float y = (float)(py * 0.1);
        props.SetMove_now_prop(x, y);
    }
}
