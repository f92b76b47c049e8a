/*
 * Keeps the editor's list of placed props, each tied to a list button and a numeric label, and
 * tracks the current one through now_index. Each edit method changes the current prop, then
 * Update_Input_Field rewrites the five input fields from its transform, and the move methods also
 * call UpdateMove_Camera to centre the camera on it. The fields show scale in steps of 0.2,
 * position in steps of 0.1 and rotation in whole degrees. Save_Props rounds the same way into Prop
 * records, serialises them as JSON and stores the level in PlayerPrefs. The current prop's button
 * is the only one set non-interactable, which marks the selection.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Props : MonoBehaviour {
    public Button have_prop_button;
    public GameObject button_list;
    public InputField prop_k;
    public InputField prop_c;
    public InputField prop_x;
    public InputField prop_y;
    public InputField prop_z;
    public Camera main_camera;

    public Text text_game_name;

    /// <summary>
    /// Keeps insertion order, and indexes shift down when an entry is removed.
    /// </summary>
    private List<Prop_entry> props = new List<Prop_entry>();
    private int next_label_number = 1;
    /// <summary>
    /// Holds the previous selection just long enough to re-enable its button.
    /// </summary>
    private int old_index;
    private int now_index;
    /// <summary>
    /// Stays zero until the first save, then stays fixed for this component, so later saves reuse
    /// the same default name.
    /// </summary>
    private int game_num;
    private string game_name = string.Empty;

    public void Add_Prop(GameObject gameObject,string name,bool keep_position = false) {
        // The list holds at most 200 props; further calls return before any button is made.
        if (props.Count >= 200)
        {
            return;
        }

        Button add_button = Instantiate<Button>(have_prop_button);
        add_button.GetComponent<Transform>().SetParent(button_list.GetComponent<Transform>(), false);

        Text text = add_button.transform.Find("Text").GetComponent<Text>();
        text.text = ""+next_label_number;

        // A new prop is put one unit up and right of the current one so it does not cover it;
        // keep_position keeps the position the caller gave.
        if (props.Count > 0 && !keep_position)
        {
            gameObject.transform.position = new Vector3(props[now_index].gameObject.transform.position.x + 1, props[now_index].gameObject.transform.position.y + 1, 0);
        }
        // The label number only ever grows, so after a deletion it no longer equals the list index.
        props.Add(new Prop_entry(name, add_button, gameObject, next_label_number));

        next_label_number += 1;
        // With an empty list both indexes are 0, so the button is first enabled and then disabled,
        // which leaves the single prop selected.
        old_index = now_index;
        now_index = props.Count - 1;
        props[old_index].button.interactable = true;
        props[now_index].button.interactable = false;

        Update_Input_Field();
        UpdateMove_Camera();
    }

    /// <summary>
    /// label_number comes from the list button and is not an index, so it is looked up with FindIndex.
    /// </summary>
    public void Update_now_index(int label_number)
    {
        // FindIndex returns -1 when no entry has this label, so the label must belong to a live
        // entry.
        int num = props.FindIndex(x => x.label_number == label_number);

        old_index = now_index;
        now_index = num;
        props[old_index].button.interactable = true;
        props[now_index].button.interactable = false;

        Update_Input_Field();
        UpdateMove_Camera();
    }

    public void Move_now_prop(float x,float y) {
        if (props.Count < 1)
        {
            return;
        }
        // The offsets are added to the world position, so z is left unchanged.
        props[now_index].gameObject.transform.position += new Vector3(x, y, 0);
        Update_Input_Field();
        UpdateMove_Camera();
    }

    public void SetMove_now_prop(float x, float y)
    {
        if (props.Count < 1)
        {
            return;
        }

        // z is set to 0 along with the new x and y.
        props[now_index].gameObject.transform.position = new Vector3(x, y, 0);



        Update_Input_Field();
        UpdateMove_Camera();
    }

    public void Scale_now_prop(float c,float k) {
        // The prop at index 0 can't be scaled, either by steps or by setting a value.
        if (now_index == 0)
        {
            return;
        }
        // A step that would bring either axis to 0.1 or below is refused: an x scale of 0.2 with k
        // of -0.1 gives 0.1, so nothing changes.
        if (props[now_index].gameObject.transform.localScale.x + k <= 0.1 || props[now_index].gameObject.transform.localScale.y + c <= 0.1)
        {
            return;
        }
        props[now_index].gameObject.transform.localScale += new Vector3(k, c, 0);
        Update_Input_Field();
    }

    public void SetScale_now_prop(int c, int k)
    {
        if (now_index == 0)
        {
            return;
        }

        // Converts field units back to scale: k 3 gives an x scale of 0.6, c 1 gives a y scale of
        // 0.2, and the z scale is set to 0.
        props[now_index].gameObject.transform.localScale = new Vector3((float)(k * 0.2),(float)(c * 0.2),0);

        Update_Input_Field();
    }

    public void Rotate_now_prop(float z) {
        if (props.Count < 1)
        {
            return;
        }
        // Only the z angle is kept; x and y angles are set to zero on every step.
        props[now_index].gameObject.transform.eulerAngles = new Vector3(0, 0, props[now_index].gameObject.transform.eulerAngles.z + z);
        Update_Input_Field();
    }

    public void SetRotate_now_prop(float z)
    {
        if (props.Count < 1)
        {
            return;
        }

        props[now_index].gameObject.transform.eulerAngles = new Vector3(0, 0, z);
        Update_Input_Field();
    }

    public void Reset_prop(int z) {
        if (props.Count < 1)
        {
            return;
        }
        // Unknown codes change nothing but still refresh the fields. Only the position reset
        // recentres the camera, and the reset scale of 0.2 reads as 1 in the fields.
        switch (z) {
            case 0:
                //全重置
                props[now_index].gameObject.transform.position = new Vector3(0, 0, 0);
                props[now_index].gameObject.transform.localScale = new Vector3(0.2f, 0.2f, 0);
                props[now_index].gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
                break;
            case 1:
                //位置重置
                props[now_index].gameObject.transform.position = new Vector3(0, 0, 0);
                UpdateMove_Camera();
                break;
            case 2:
                //伸缩重置
                props[now_index].gameObject.transform.localScale = new Vector3(0.2f, 0.2f, 0);
                break;
            case 3:
                //旋转重置
                props[now_index].gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
                break;
            default:
                break;
        }
        Update_Input_Field();
    }

    public void Delete_now_prop() {
        // Entries at indexes 0 and 1 are never deleted, and a list of fewer than two entries is
        // left alone.
        if (props.Count < 2)
        {
            return;
        }
        if (now_index < 2)
        {
            return;
        }
        Destroy(props[now_index].gameObject);
        Destroy(props[now_index].button.gameObject);
        props.Remove(props[now_index]);
        // Removing the last entry moves the selection to the new last entry: deleting index 4 of 5
        // leaves now_index at 3.
        now_index = now_index < props.Count ? now_index : props.Count - 1;

        if (props.Count < 1)
        {
            now_index = 0;
            return;
        }

        // The deleted entry's button is gone, so only the new current button needs disabling; the
        // camera stays where it was.
        props[now_index].button.interactable = false;

        Update_Input_Field();
    }

    /// <summary>
    /// Needs a non-empty list, because it reads props[now_index] directly.
    /// </summary>
    public void Update_Input_Field() {
        //更新伸缩的标记
        int k = (int)(props[now_index].gameObject.transform.localScale.x * 5);
        if (props[now_index].gameObject.transform.localScale.x - (k * 0.2) >= 0.1) {
            k += 1;
        }
        int c = (int)(props[now_index].gameObject.transform.localScale.y * 5);
        if (props[now_index].gameObject.transform.localScale.y - (c * 0.2) >= 0.1)
        {
            c += 1;
        }
        prop_k.text = k + "";
        prop_c.text = c + "";

        //更新位置的标记
        int x = (int)(props[now_index].gameObject.transform.position.x * 10);
        if (x >= 0) {
            if (props[now_index].gameObject.transform.position.x - (x * 0.1) >= 0.05)
            {
                x += 1;
            }
        }
        if (x <= 0) {
            if (x * 0.1 - props[now_index].gameObject.transform.position.x >= 0.05)
            {
                x -= 1;
            }
        }
        int y = (int)(props[now_index].gameObject.transform.position.y * 10);
        if (y >= 0)
        {
            if (props[now_index].gameObject.transform.position.y - (y * 0.1) >= 0.05)
            {
                y += 1;
            }
        }
        if (y <= 0)
        {
            if (y * 0.1 - props[now_index].gameObject.transform.position.y >= 0.05)
            {
                y -= 1;
            }
        }
        prop_x.text = x + "";
        prop_y.text = y + "";

        //更新旋转的标记
        int z = (int)props[now_index].gameObject.transform.eulerAngles.z;
        if (props[now_index].gameObject.transform.eulerAngles.z - z >= 0.5)
        {
            z += 1;
        }
        prop_z.text = z + "";
    }

    /// <summary>
    /// Has the same non-empty precondition; it follows only x and y and keeps the camera's z at
    /// -10.
    /// </summary>
    private void UpdateMove_Camera() {
        main_camera.transform.position = new Vector3(props[now_index].gameObject.transform.position.x, props[now_index].gameObject.transform.position.y, -10);
    }

    /// <summary>
    /// Saves every prop using the same rounded units as the fields and writes the level under its
    /// name. When run_after_save is true, it also marks the level to run.
    /// </summary>
    public void Save_Props(bool run_after_save = false) {
        // Each prop is converted with the same rounding as Update_Input_Field, so the saved values
        // match what the fields showed.
        Prop[] props_data_list = new Prop[props.Count];
        for (int i = 0; i < props.Count; i++)
        {
            Prop prop = new Prop();


            int k = (int)(props[i].gameObject.transform.localScale.x * 5);
            if (props[i].gameObject.transform.localScale.x - (k * 0.2) >= 0.1)
            {
                k += 1;
            }
            int c = (int)(props[i].gameObject.transform.localScale.y * 5);
            if (props[i].gameObject.transform.localScale.y - (c * 0.2) >= 0.1)
            {
                c += 1;
            }
            int x = (int)(props[i].gameObject.transform.position.x * 10);
            if (x >= 0)
            {
                if (props[i].gameObject.transform.position.x - (x * 0.1) >= 0.05)
                {
                    x += 1;
                }
            }
            if (x <= 0)
            {
                if (x * 0.1 - props[i].gameObject.transform.position.x >= 0.05)
                {
                    x -= 1;
                }
            }
            int y = (int)(props[i].gameObject.transform.position.y * 10);
            if (y >= 0)
            {
                if (props[i].gameObject.transform.position.y - (y * 0.1) >= 0.05)
                {
                    y += 1;
                }
            }
            if (y <= 0)
            {
                if (y * 0.1 - props[i].gameObject.transform.position.y >= 0.05)
                {
                    y -= 1;
                }
            }
            int z = (int)props[i].gameObject.transform.eulerAngles.z;
            if (props[i].gameObject.transform.eulerAngles.z - z >= 0.5)
            {
                z += 1;
            }

            prop.name = props[i].name;
            prop.k = k;
            prop.c = c;
            prop.x = x;
            prop.y = y;
            prop.z = z;

            props_data_list[i] = prop;
        }
        // last_update_time is DateTime.Now as text in the current culture's format.
        string props_json = JsonUtility.ToJson(new Props_data() { props_data = props_data_list, last_update_time = "" + DateTime.Now });

        //保存按键
        if (game_num == 0) {
            game_num = PlayerPrefs.GetInt("game_num", 0) + 1;
            PlayerPrefs.SetInt("game_num", game_num);
        }

        game_name = text_game_name.text;
        if (game_name.Equals(string.Empty))
        {
            game_name = "" + game_num;
        }

        // self_create_game holds names each preceded by '#', so readers skip the empty first split
        // part. The level JSON is stored under its own name and also under now_game.
        string str = PlayerPrefs.GetString("self_create_game", string.Empty);

        PlayerPrefs.SetString("now_game", props_json);
        str = str + "#" + game_name;

        PlayerPrefs.SetString(game_name, props_json);

        PlayerPrefs.SetString("self_create_game", str);

        if (run_after_save) {
            // The name is written under local_string only when run_after_save is true.
            PlayerPrefs.SetString("local_string", game_name);
        }
    }

    /// <summary>
    /// Links a prop's name, its list button, its scene object and its label number.
    /// </summary>
    public class Prop_entry
    {
        public string name;
        public Button button { get; set; }
        public GameObject gameObject { get; set; }

        public int label_number;

        public Prop_entry(string name, Button button, GameObject gameObject, int label_number) {
            this.name = name;
            this.button = button;
            this.gameObject = gameObject;
            this.label_number = label_number;
        }

    }

    /// <summary>
    /// num is a list index, not a label number, and an out-of-range value throws.
    /// </summary>
    public GameObject Get_Prop(int num) {
        return props[num].gameObject;
    }

    public int Get_Prop_num() {
        return props.Count;
    }
}
