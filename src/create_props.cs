/*
 * Builds a level from a JSON string. The first entry of props_data becomes the ball and is handed
 * to the Play_game component on the same object. Each later entry is instantiated from the prefab
 * of its name under Resources Prefabs/Props, then placed, scaled and rotated. Props not tagged fgt
 * are kept in sgt; wood, barrel and rotate_wood props get a mass from k and c and are closed at
 * once, and open_gt_active opens them later.
 */
using UnityEngine;
using System.Collections.Generic;

public class create_props : MonoBehaviour {
    public GameObject ckan1;
    public GameObject ckan2;
    public List<GameObject> sgt = new List<GameObject>();

    public void create_prop(string props_str)
    {
        Props_data data = JsonUtility.FromJson<Props_data>(props_str);
        Prop[] props = data.props_data;

        // An unset or empty ball_name selects the prefab named ball.
        string ball_name = PlayerPrefs.GetString("ball_name");

        if (ball_name.Equals(string.Empty))
        {
            ball_name = "ball";
        }
       

        GameObject ball = (GameObject)Resources.Load("Prefabs/Props/"+ball_name);
        ball = Instantiate(ball);
        // Stored coordinates are scaled by 0.1, so x 30 and y 50 place the ball at (3, 5), and z
        // is the rotation in degrees about the Z axis.
        ball.transform.position = new Vector3(props[0].x*0.1f, props[0].y * 0.1f, 0);
        ball.transform.localScale = new Vector3(0.2f, 0.2f, 0);
        ball.transform.eulerAngles = new Vector3(0, 0, props[0].z);


        this.GetComponent<Play_game>().SetBall(ball);
        // Starts at 1 because entry 0 has already been used for the ball.
        for(int i=1;i<props.Length;i++)
        {
            GameObject prop = (GameObject)Resources.Load("Prefabs/Props/" + props[i].name);
            prop = Instantiate(prop);
            prop.transform.position = new Vector3(props[i].x*0.1f, props[i].y * 0.1f, 0);
            // k and c scale width and height by 0.2, so k 5 and c 2 give a scale of (1, 0.4).
            prop.transform.localScale = new Vector3((float)(props[i].k * 0.2),(float)(props[i].c*0.2),0);
            prop.transform.eulerAngles = new Vector3(0, 0, props[i].z);

            if(!prop.tag.Equals("fgt"))
            {
                switch (prop.tag)
                {
                    case "wood":
                        prop.GetComponent<Wood_active>().setMass(props[i].k, props[i].c);
                        prop.GetComponent<Wood_active>().close();
                        break;
                    case "barrel":
                        prop.GetComponent<Barrel_active>().setMass(props[i].k, props[i].c);
                        prop.GetComponent<Barrel_active>().close();
                        break;
                    case "rotate_wood":
                        prop.GetComponent<Rotate_wood_active>().setMass(props[i].k, props[i].c);
                        prop.GetComponent<Rotate_wood_active>().close();
                        break;
                    default:
                        break;
                }
                sgt.Add(prop);
            }
        }

        ckan1.SetActive(true);
        ckan2.SetActive(true);

    }

    public void open_gt_active()
    {
        // Each kept prop is opened by matching its tag, and props with any other tag are skipped.
        for(int i =0;i<sgt.Count;i++)
        {
            GameObject prop = sgt[i];
            switch (prop.tag)
            {
                case "wood":
                    prop.GetComponent<Wood_active>().open();
                    break;
                case "barrel":
                    prop.GetComponent<Barrel_active>().open();
                    break;
                case "rotate_wood":
                    prop.GetComponent<Rotate_wood_active>().open();
                    break;
                default:
                    break;
            }
        }
    }
}
