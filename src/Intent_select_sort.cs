/*
 * Fetches one page of online maps for a chosen sort mode and fills list_panel with one button per
 * map. select_sort marks this sort button as the pressed one, points the three page buttons at
 * this object and starts query_map; the paging calls change now_page and query again. query_map
 * posts the sort code and a zero-based page, reads the reply code, map count and map array from
 * the JSON, updates the page label and rebuilds the list. Each created Intent_button gets the
 * map's values plus the notice and rank panels it fills when clicked.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class Intent_select_sort : MonoBehaviour {
    public GameObject other_sort1;
    public GameObject other_sort2;
    public GameObject other_sort3;
    /// <summary>
    /// Sent unchanged as the fs form field.
    /// </summary>
    public int smpx;
    public GameObject list_panel;
    public GameObject gameobject_intent_button;
    public GameObject tishiban;
    public GameObject rank_ban;



    public Text map_page_tishi;
    public GameObject last_page;
    public GameObject put_page;
    public GameObject next_page;


    /// <summary>
    /// Stays 0 until a reply arrives, so before that select_page rejects every positive page and
    /// the next-page call does nothing.
    /// </summary>
    private int all_pages;
    private int now_page = 1;

    // Use this for initialization
    void Start () {

    }

    public void select_page(int pages) {
        if (pages > all_pages) {
            return;
        }
        now_page = pages;
        StartCoroutine(query_map());
    }

    public void last_or_next_page(bool last_or_next) {
        if (last_or_next)
        {
            // Next stops at the last known page and previous stops at page 1.
            if (now_page >= all_pages)
            {
                return;
            }
            now_page += 1;
        }
        else
        {
            if (now_page == 1)
            {
                return;
            }
            now_page -= 1;
        }
        StartCoroutine(query_map());
    }

    public void select_sort() {

        // Disabling this button and enabling the other three leaves exactly one sort button
        // looking pressed.
        GetComponent<Button>().interactable = false;
        other_sort1.GetComponent<Button>().interactable = true;
        other_sort2.GetComponent<Button>().interactable = true;
        other_sort3.GetComponent<Button>().interactable = true;

        // The page buttons then act on whichever sort was selected last.
        last_page.GetComponent<Last_page_button>().page_object = this.gameObject;
        next_page.GetComponent<Next_page_button>().page_object = this.gameObject;
        put_page.GetComponent<Select_page_button>().page_object = this.gameObject;

        StartCoroutine(query_map());

    }



    IEnumerator query_map() {
        Dictionary<string, string> mydata = new Dictionary<string, string>();
        mydata.Add("fs", smpx.ToString());
        // Pages count from 1 here but are sent counting from 0, so page 3 is sent as "2".
        mydata.Add("ym",""+(now_page-1));
        using UnityWebRequest webRequest = UnityWebRequest.Post("http://203.0.113.15/QQZC/query_list.php", mydata);
        yield return webRequest.Send();

        // A failed request leaves the list, the label and all_pages as they were.
        if (webRequest.isError)
        {

        }
        else
        {
            string jsonstr = webRequest.downloadHandler.text;
            LitJson.JsonData jd = LitJson.JsonMapper.ToObject(jsonstr);
            int code = (int)jd["code"];
            // Only a reply whose code is 104 updates the view; any other code is ignored.
            if (code == 104)
            {
                string jsondata = jd["data"].ToJson();
                LitJson.JsonData jd2 = jd["data"];
                int map_nums = int.Parse(jd2["map_nums"].ToString());
                // Pages hold twenty maps, rounded up: 45 maps give 2 full pages plus 1, so 3.
                all_pages = map_nums / 20;
                if (map_nums % 20 > 0) {
                    all_pages += 1;
                }
                map_page_tishi.text = "" + now_page +"/"+all_pages + "页";

                // The data object is serialised again by LitJson and parsed by JsonUtility into
                // the typed classes below.
                Intent_map_data_list map_data_list = JsonUtility.FromJson<Intent_map_data_list>(jsondata);

                //先清除集中
                for (int i = 0; i < list_panel.transform.childCount; i++) {
                    // Destroy takes effect at frame end, so the child count and indexes stay
                    // stable while this loop runs.
                    Destroy(list_panel.transform.GetChild(i).gameObject);
                }
                for (int i = 0; i < map_data_list.data.Length; i++)
                {
                    Intent_map_data intent_Map_Data = map_data_list.data[i];
                    GameObject b = Instantiate<GameObject>(gameobject_intent_button);
                    b.GetComponent<Intent_button>().map_name = intent_Map_Data.mn;
                    b.GetComponent<Intent_button>().title = intent_Map_Data.ts;
                    b.GetComponent<Intent_button>().map_user = intent_Map_Data.mu;
                    b.GetComponent<Intent_button>().diffculty_level = intent_Map_Data.dl;
                    b.GetComponent<Intent_button>().fun_level = intent_Map_Data.fl;
                    b.GetComponent<Intent_button>().play_nums = intent_Map_Data.pn;
                    b.GetComponent<Intent_button>().average = intent_Map_Data.av;
                    b.GetComponent<Intent_button>().tishi_ban = tishiban;
                    b.GetComponent<Intent_button>().rank_ban = rank_ban;

                    b.transform.Find("Text").GetComponent<Text>().text = intent_Map_Data.mn;
                    b.transform.Find("Text (1)").GetComponent<Text>().text = "有趣度："+intent_Map_Data.fl;
                    b.transform.Find("Text (2)").GetComponent<Text>().text = "难度："+intent_Map_Data.dl;
                    b.transform.Find("Text (3)").GetComponent<Text>().text = "热度："+intent_Map_Data.pn;

                    // worldPositionStays false keeps the prefab's local layout under the list
                    // panel.
                    b.GetComponent<Transform>().SetParent(list_panel.GetComponent<Transform>(), false);
                }
            }


        }
    }

    [System.Serializable]
    class Intent_map_data {
        public string mn;
        public string ts;
        public string mu;
        public float dl;
        public float fl;
        public float av;
        public float pn;
    }

    [System.Serializable]
    class Intent_map_data_list {
        public Intent_map_data[] data; 
    }

}
