using UnityEngine;

/// <summary>
/// Sits three levels below the Props object; the parent chain must keep that depth.
/// </summary>
public class Have_prop_click : MonoBehaviour
{
    Props props;
    // Start is called before the first frame update
    void Start()
    {
        props = transform.parent.parent.parent.GetComponent<Props>();
    }
    public void dj()
    {
        // The child Text label holds the integer id, and a non-numeric label makes int.Parse
        // throw.
        int label_number = int.Parse(transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text);
        props.Update_now_index(label_number);
    }
}
