using UnityEngine;

/// <summary>
/// Deletes whichever prop Props currently has selected.
/// </summary>
public class Delete_Prop_Button : MonoBehaviour
{
    public GameObject prop_lsit;
    Props props;
    // Start is called before the first frame update
    void Start()
    {
        props = prop_lsit.GetComponent<Props>();
    }
    public void Delete_prop()
    {
        props.Delete_now_prop();
    }
}
