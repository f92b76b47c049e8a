using UnityEngine;
using System.Collections.Generic;

public class create_props : MonoBehaviour {
    public GameObject ckan1;
    public GameObject ckan2;
    public List<GameObject> sgt = new List<GameObject>();

    public void create_prop(string props_str)
    {
        Props_data pd = JsonUtility.FromJson<Props_data>(props_str);
        Prop[] props = pd.props_data;

        string ball_name = PlayerPrefs.GetString("ball_name");

        if (ball_name.Equals(string.Empty))
        {
            ball_name = "ball";
        }
       

        GameObject pp = (GameObject)Resources.Load("Prefabs/Props/"+ball_name);
        pp = Instantiate(pp) as GameObject;
        pp.gameObject.transform.position = new Vector3(props[0].x*0.1f, props[0].y * 0.1f, 0);
        pp.gameObject.transform.localScale = new Vector3(0.2f, 0.2f, 0);
        pp.gameObject.transform.eulerAngles = new Vector3(0, 0, props[0].z);


        this.GetComponent<Play_game>().SetBall(pp);
        for(int i=1;i<props.Length;i++)
        {
            GameObject kkk = (GameObject)Resources.Load("Prefabs/Props/" + props[i].name);
            kkk = Instantiate(kkk) as GameObject;
            kkk.gameObject.transform.position = new Vector3(props[i].x*0.1f, props[i].y * 0.1f, 0);
            kkk.gameObject.transform.localScale = new Vector3((float)(props[i].k * 0.2),(float)(props[i].c*0.2),0);
            kkk.gameObject.transform.eulerAngles = new Vector3(0, 0, props[i].z);

            if(!kkk.tag.Equals("fgt"))
            {
                switch (kkk.tag)
                {
                    case "wood":
                        kkk.GetComponent<Wood_active>().setMass(props[i].k, props[i].c);
                        kkk.GetComponent<Wood_active>().close();
                        break;
                    case "barrel":
                        kkk.GetComponent<Barrel_active>().setMass(props[i].k, props[i].c);
                        kkk.GetComponent<Barrel_active>().close();
                        break;
                    case "rotate_wood":
                        kkk.GetComponent<Rotate_wood_active>().setMass(props[i].k, props[i].c);
                        kkk.GetComponent<Rotate_wood_active>().close();
                        break;
                    default:
                        break;
                }
                sgt.Add(kkk);
            }
        }

        ckan1.SetActive(true);
        ckan2.SetActive(true);

    }

    public void open_gt_active()
    {
        for(int i =0;i<sgt.Count;i++)
        {
            GameObject fgt = sgt[i];
            switch (fgt.tag)
            {
                case "wood":
                    fgt.GetComponent<Wood_active>().open();
                    break;
                case "barrel":
                    fgt.GetComponent<Barrel_active>().open();
                    break;
                case "rotate_wood":
                    fgt.GetComponent<Rotate_wood_active>().open();
                    break;
                default:
                    break;
            }
        }
    }
}
