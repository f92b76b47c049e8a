using UnityEngine;
using UnityEngine.UI;

public class InputSet_Prop_z_Button : MonoBehaviour
{
    public InputField prop_z;
    public GameObject prop_lsit;
    Props props;
    // Start is called before the first frame update
    void Start()
    {
        props = prop_lsit.GetComponent<Props>();
    }
    public void Apply_Set()
    {
        // The cast truncates the angle in degrees, e.g. 45.9 becomes 45.
        float z = (int)double.Parse(prop_z.text);
        props.SetRotate_now_prop(z);
    }
}
