/*
 * Reads two scale factors from input fields and applies them to the current prop through Props.
 * Fractions are truncated, and values at or below zero are ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputSet_Prop_k_c_Button : MonoBehaviour
{
    public InputField prop_k;
    public InputField prop_c;
    public GameObject prop_lsit;
    Props props;
    // Start is called before the first frame update
    void Start()
    {
        props = prop_lsit.GetComponent<Props>();
    }
    public void Apply_Set()
    {
        int c = (int)double.Parse(prop_c.text);
        int k = (int)double.Parse(prop_k.text);
        if (k <= 0 || c <= 0) return;

        props.SetScale_now_prop(c, k);
    }
}
