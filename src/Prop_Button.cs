/*
 * Selects a prop type from the palette: a click shows its prop_data text and sets the prefab that
 * the next Add_prop will create. Start must have run first.
 */
using UnityEngine;

public class Prop_Button : MonoBehaviour
{
    public string prop_name;
    public string prop_data;
    public string resource_name;
    public UnityEngine.UI.Text data_text;
    public UnityEngine.UI.Button add_button;
    Add_Prop_Botton add_Prop_Botton;
    // Start is called before the first frame update
    void Start()
    {
        add_Prop_Botton = add_button.GetComponent<Add_Prop_Botton>();
    }

    public void Click_Botton()
    {
        data_text.text = prop_data;
        add_Prop_Botton.Update_resource_name(resource_name);
    }
}
