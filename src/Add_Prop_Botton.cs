/*
 * Builds the level's initial props on start, then adds further props on request. If a saved name
 * is stored, Start rebuilds that saved layout from PlayerPrefs JSON; otherwise it places a frozen
 * ball and a flag. Later, Add_prop creates the prefab named by resource_name, which Prop_Button
 * sets through Update_resource_name. Every created object is passed to the Props component on
 * prop_lsit. Start must run before Add_prop, because props is assigned there.
 */
using UnityEngine;

public class Add_Prop_Botton : MonoBehaviour
{
    /// <summary>
    /// Prefab name under Resources/Prefabs/Props that Add_prop loads; the default branch of Start
    /// leaves it holding "plate".
    /// </summary>
    string resource_name;
    public GameObject prop_lsit;
    Props props;
    // Start is called before the first frame update
    void Start()
    {
        props = prop_lsit.GetComponent<Props>();

        // The stored value is itself a PlayerPrefs key for the layout JSON; an empty result
        // selects the default branch.
        string ps_id = PlayerPrefs.GetString("cxbjdt_name", string.Empty);
        if (!ps_id.Equals(string.Empty))
        {
            string file_data = PlayerPrefs.GetString(ps_id, string.Empty);
            Props_data props_data = JsonUtility.FromJson<Props_data>(file_data);

            Prop[] prop_array = props_data.props_data;
            for (int i = 0; i < prop_array.Length; i++)
            {
                GameObject go = Resources.Load("Prefabs/Props/" + prop_array[i].name) as GameObject;
                go = Instantiate(go);
                // Saved values are in tenths for position and fifths for scale: x 1020 gives
                // 102.0, and k 5 gives a scale of 1.0.
                go.transform.position = new Vector3(prop_array[i].x * 0.1f, prop_array[i].y * 0.1f, 0);
                go.transform.localScale = new Vector3((float)(prop_array[i].k * 0.2), (float)(prop_array[i].c * 0.2), 0);
                go.transform.eulerAngles = new Vector3(0, 0, prop_array[i].z);
                // Only the three tags below get setup: their mass is set from k and c before
                // close() is called; "fgt" and other tags skip this.
                if (!go.tag.Equals("fgt"))
                {
                    switch (go.tag)
                    {
                        case "wood":
                            go.GetComponent<Wood_active>().setMass(prop_array[i].k, prop_array[i].c);
                            go.GetComponent<Wood_active>().close();
                            break;
                        case "barrel":
                            go.GetComponent<Barrel_active>().setMass(prop_array[i].k, prop_array[i].c);
                            go.GetComponent<Barrel_active>().close();
                            break;
                        case "rotate_wood":
                            go.GetComponent<Rotate_wood_active>().setMass(prop_array[i].k, prop_array[i].c);
                            go.GetComponent<Rotate_wood_active>().close();
                            break;
                        default:
                            break;
                    }
                }
                // Restored props and the default flag pass true to keep their given place; the ball
                // and new additions pass false.
                props.Add_Prop(go, prop_array[i].name, true);
            }

            // Clearing the key makes the next Start take the default branch unless the key is set
            // again.
            PlayerPrefs.SetString("cxbjdt_name", string.Empty);
        }
        else
        {
            resource_name = "ball";
            GameObject go = Resources.Load("Prefabs/Props/ball") as GameObject;
            go = Instantiate(go);
            // FreezeAll stops the ball's body from moving or rotating, and its Car_collide
            // component is turned off.
            go.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
            go.GetComponent<Car_collide>().enabled = false;
            go.transform.position = new Vector3(102f, 33.3f, 0);
            props.Add_Prop(go, "ball", false);
            resource_name = "plate";
            GameObject go1 = Resources.Load("Prefabs/Props/flag") as GameObject;
            go1 = Instantiate(go1);
            go1.transform.position = new Vector3(102.4f, 33.3f, 0);
            props.Add_Prop(go1, "flag", true);
        }
    }
    public void Add_prop()
    {
        // The layout is capped at 200 props; at the cap this call does nothing.
        if(props.Get_Prop_num() >= 200)
        {
            return;
        }
        GameObject go = Resources.Load("Prefabs/Props/" + resource_name) as GameObject;
        go = Instantiate(go);
        // This is the same tag dispatch as in Start, but new props keep their prefab mass and only
        // close() is called.
        if (!go.tag.Equals("fgt"))
        {
            switch (go.tag)
            {
                case "wood":
                    go.GetComponent<Wood_active>().close();
                    break;
                case "barrel":
                    go.GetComponent<Barrel_active>().close();
                    break;
                case "rotate_wood":
                    go.GetComponent<Rotate_wood_active>().close();
                    break;
                default:
                    break;
            }
        }
        props.Add_Prop(go, resource_name, false);
    }
    public void Update_resource_name(string resource_name)
    {
        this.resource_name = resource_name;
    }
}
