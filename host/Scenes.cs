// The scenes and prefabs of the game, built in code as the Unity editor would have laid them out:
// only the objects that the scripts look up or are wired to.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Scenes
{
    /// <summary>
    /// Each skin yields a sprite under UI/, a ball prefab under Prefabs/Props/, and in the main
    /// menu a selection button of the same name, in this order.
    /// </summary>
    static readonly string[] Skins = { "ball", "ball2", "ball3" };

    internal static void Register()
    {
        foreach (var skin in Skins)
        {
            Resources.Add("UI/" + skin, new Sprite { name = skin });
            var ball = Prop(skin, "Untagged");
            // Ball prefabs start frozen, with collider and Car_collide disabled; Game.Touch
            // answers "no contact" while that collider stays disabled.
            Add<Rigidbody2D>(ball).constraints = RigidbodyConstraints2D.FreezeAll;
            Add<CircleCollider2D>(ball).enabled = false;
            Add<Car_collide>(ball).enabled = false;
        }
        Add<BoxCollider2D>(Prop("flag", "flag"));
        // Flag and these four get only a BoxCollider2D; plate is tagged "fgt" and the rest carry
        // their own name as tag, which Game.Touch can match.
        foreach (var tag in new[] { "plate", "add_mass", "del_mass", "add_speed" }) Add<BoxCollider2D>(Prop(tag, tag == "plate" ? "fgt" : tag));
        // Wood, barrel and rotate_wood each combine a Rigidbody2D, a collider and their own
        // script; rotate_wood also gets a HingeJoint2D.
        var wood = Prop("wood", "wood");
        Add<Rigidbody2D>(wood);
        Add<BoxCollider2D>(wood);
        Add<Wood_active>(wood);
        var barrel = Prop("barrel", "barrel");
        Add<Rigidbody2D>(barrel);
        Add<CircleCollider2D>(barrel);
        Add<Barrel_active>(barrel);
        var rotateWood = Prop("rotate_wood", "rotate_wood");
        Add<Rigidbody2D>(rotateWood);
        Add<BoxCollider2D>(rotateWood);
        Add<HingeJoint2D>(rotateWood);
        Add<Rotate_wood_active>(rotateWood);
        // The audio prefab is not made with Prop, so it keeps scale 1 and the tag "Untagged", yet
        // is still registered under Prefabs/Props.
        var audio = Engine.Prefab(Obj("audio"));
        Add<AudioSource>(audio);
        Add<Audio_control>(audio);
        Resources.Add("Prefabs/Props/audio", audio);
        // Index 0, which Game.Boot loads, is built by Loading; the menu, editor and play scenes
        // take indices 1 to 3.
        SceneManager.Register(0, "loading", Loading);
        SceneManager.Register(1, "main", MainMenu);
        SceneManager.Register(2, "create_game", Editor);
        SceneManager.Register(3, "run_game", Run);
    }

    /// <summary>
    /// Creates a named object under parent, or as a root when parent is null, then sets its own
    /// active flag; children of an inactive object keep their own flag.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent?.transform);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

    static Text Txt(string name, GameObject parent = null, string text = "", bool active = true)
    {
        var label = Add<Text>(Obj(name, parent, active));
        label.text = text;
        return label;
    }

    /// <summary>An object with a Button whose On Click entry calls method on its script T.</summary>
    static T Btn<T>(string name, GameObject parent, string method, bool active = true) where T : Component
    {
        // Returns the script rather than the object, so callers wire its fields directly and reach
        // the object through .gameObject.
        var go = Obj(name, parent, active);
        var script = Add<T>(go);
        Add<Button>(go).onClick.AddPersistentListener(script, method);
        return script;
    }

    /// <summary>A prop prefab under Resources/Prefabs/Props, scale 0.2.</summary>
    static GameObject Prop(string name, string tag)
    {
        // Every prop prefab is scaled to 0.2 and registered under Prefabs/Props/ plus its name, so
        // the resource names in Menu must match these to load.
        var go = Engine.Prefab(Obj(name));
        go.tag = tag;
        go.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        Resources.Add("Prefabs/Props/" + name, go);
        return go;
    }

    static void Loading()
    {
        var loading = Obj("Loading");
        // The loading script's progress bar is a Slider on a child named Progress.
        Add<Loading_game>(loading).processBar = Add<Slider>(Obj("Progress", loading));
        var ball = Obj("Ball");
        Add<Rigidbody2D>(ball);
        Add<Ball_rotate>(ball);
    }

    static void MainMenu()
    {
        Add<Camera>(Obj("Main Camera"));
        // Settings starts hidden; Open_settings is a root button outside it, while Music_button
        // and Close_settings sit inside the panel.
        var settings = Obj("Settings", null, false);
        var music = Btn<Bgm_open_close_button>("Music_button", settings, "click");
        // Music_on starts shown and Music_off hidden, so the button first shows music as on.
        music.bgm_open_view = Obj("Music_on", music.gameObject);
        music.bgm_close_view = Obj("Music_off", music.gameObject, false);
        Btn<Close_setting_button>("Close_settings", settings, "click").Setting = settings;
        Add<Load_audio>(Obj("Music")).bgm_button = music.gameObject;
        Btn<Open_setting_button>("Open_settings", null, "click").Setting = settings;

        var ballImage = Obj("Ball_image");
        Add<Image>(ballImage);
        Add<Ball_Image>(ballImage);
        var balls = Obj("Balls", null, false);
        Add<Slect_ball>(balls);
        // Each skin button is named after its skin inside the hidden Balls panel and carries a
        // hidden "<-" Text child.
        foreach (var skin in Skins) Txt("Text", Btn<Click_ball>(skin, balls, "click").gameObject, "<-", false);
        var closeBalls = Btn<Close_select_ball>("Close_balls", balls, "click");
        closeBalls.select_ball = balls;
        closeBalls.ball_image = ballImage;
        Btn<Open_select_ball>("Open_balls", null, "click").select_ball = balls;

        var notice = Obj("Notice", null, false);
        var noticeText = Txt("Notice_text", notice);
        // Close_notice's On Click calls "close", not "click"; Open_notice and User_Notice below
        // drive this same panel and text.
        Btn<Close_notice>("Close_notice", notice, "close").notice_object = notice;
        var openNotice = Btn<Open_notice>("Open_notice", null, "click");
        openNotice.notice_gameObject = notice;
        openNotice.notice_text = noticeText;
        var login = Obj("Login", null, false);
        // The login panel and both result hints start hidden; User_Notice also receives the login
        // panel.
        var user = Btn<User_login>("Login_button", login, "user_login");
        user.zcmb = login;
        user.Text_user_name = Txt("User_name", login);
        user.cmtishi = Obj("Login_failed", login, false);
        user.success_tishi = Obj("Login_success", login, false);
        var notices = Add<User_Notice>(Obj("Notices"));
        notices.notice_Object = notice;
        notices.notice_txt = noticeText;
        notices.login_Object = login;

        var online = Obj("Online");
        // The position of each sort name here becomes that sorter's smpx index in the loop below.
        var sorts = new[] { "Sort_new", "Sort_fun", "Sort_difficulty", "Sort_hot" };
        var sorters = Array.ConvertAll(sorts, name => Btn<Intent_select_sort>(name, online, "select_sort"));
        var list = Obj("Online_list", online);
        var pageText = Txt("Page_text", online);
        var last = Btn<Last_page_button>("Last_page", online, "click");
        var next = Btn<Next_page_button>("Next_page", online, "click");
        var pageInput = Add<InputField>(Obj("Page_input", online));
        var goPage = Btn<Select_page_button>("Go_page", online, "click");
        goPage.put_page_text = pageInput;
        var details = Obj("Level_details", online);
        Txt("Map_name", details);
        Txt("Map_more_data", details);
        Btn<Start_game_button>("Play_online", details, "start_game");
        // Rank_row becomes a prefab for Query_rank, with three Text children named the way Unity
        // names duplicates.
        var rank = Add<Query_rank>(Obj("Rank_list", online));
        var rankRow = Engine.Prefab(Obj("Rank_row"));
        foreach (var label in new[] { "Text", "Text (1)", "Text (2)" }) Txt(label, rankRow);
        rank.rank_data_view = rankRow;
        var top = Btn<Select_is_self_rank>("Top_100", online, "click");
        var mine = Btn<Select_is_self_rank>("My_rank", online, "click");
        // Both rank buttons share the Rank_list object and differ only in is_self, which is set
        // for My_rank.
        top.rank_list = mine.rank_list = rank.gameObject;
        mine.is_self = true;
        rank.first_100_button = top.GetComponent<Button>();
        rank.self_rank_button = mine.gameObject;
        var levelButton = Btn<Intent_button>("Level_button", null, "click");
        foreach (var label in new[] { "Text", "Text (1)", "Text (2)", "Text (3)" }) Txt(label, levelButton.gameObject);
        // Level_button becomes a prefab after its four labels exist; each sorter receives it as
        // gameobject_intent_button.
        Engine.Prefab(levelButton.gameObject);
        // Each sorter gets its index and the other three in cyclic order: for i = 1, other_sort1,
        // 2 and 3 are sorters 2, 3 and 0; the modulus 4 matches the four sort names.
        for (int i = 0; i < sorters.Length; i++)
        {
            var s = sorters[i];
            s.smpx = i;
            s.other_sort1 = sorters[(i + 1) % 4].gameObject;
            s.other_sort2 = sorters[(i + 2) % 4].gameObject;
            s.other_sort3 = sorters[(i + 3) % 4].gameObject;
            s.list_panel = list;
            s.gameobject_intent_button = levelButton.gameObject;
            s.tishiban = details;
            s.rank_ban = rank.gameObject;
            s.map_page_tishi = pageText;
            s.last_page = last.gameObject;
            s.next_page = next.gameObject;
            s.put_page = goPage.gameObject;
        }
        // Difault_select sits on Sort_new, the sorter with index 0.
        Add<Difault_select>(sorters[0].gameObject);

        var scroll = Obj("Local_scroll", null, false);
        // Local_list sits under Viewport under the hidden Local_scroll, together with the start,
        // edit and delete buttons.
        var localList = Add<Load_local_map>(Obj("Local_list", Obj("Viewport", scroll)));
        var localButton = Btn<Local_button>("Local_level_button", null, "Set_local_string");
        Txt("Text", localButton.gameObject);
        // The local level button becomes a prefab with one Text label, and Load_local_map keeps
        // its Button.
        localList.button = Engine.Prefab(localButton.gameObject).GetComponent<Button>();
        Btn<Start_game_button>("Start_Game", scroll, "start_game");
        Btn<Editor_map_button>("Editor_map", scroll, "editor_map");
        var delete = Btn<Delete_local_map_button>("Delete_local_map", scroll, "delete");
        delete.local_maps_list = localList.gameObject;

        // Twelve widgets, each a direct child of Online, in the order intent_list1 to
        // intent_list12 receive them; a name not found makes Find return null and .gameObject
        // throw.
        var widgets = new[] { sorts[0], sorts[1], sorts[2], sorts[3], "Online_list", "Page_text", "Last_page", "Next_page", "Page_input", "Go_page", "Level_details", "Rank_list" };
        var w = Array.ConvertAll(widgets, name => online.transform.Find(name).gameObject);
        for (int mode = 0; mode < 2; mode++)
        {
            // Mode 0 is Online_tab and mode 1 Local_tab; both get the same twelve widgets, the
            // Online object, the local scroll and the delete button.
            var tab = Btn<Selete_intent_local>(mode == 0 ? "Online_tab" : "Local_tab", null, "select");
            tab.intent_local = mode;
            tab.intent = online;
            (tab.intent_list1, tab.intent_list2, tab.intent_list3, tab.intent_list4, tab.intent_list5, tab.intent_list6) = (w[0], w[1], w[2], w[3], w[4], w[5]);
            (tab.intent_list7, tab.intent_list8, tab.intent_list9, tab.intent_list10, tab.intent_list11, tab.intent_list12) = (w[6], w[7], w[8], w[9], w[10], w[11]);
            tab.local = scroll;
            tab.local_delete = delete.gameObject;
        }
        // The method name "caeate_map" is passed as it stands.
        Btn<Create_map_button>("Create_map", null, "caeate_map");
    }

    /// <summary>The editor's menu: each placeable prop with its description.</summary>
    static readonly (string resource, string description)[] Menu =
    {
        ("plate", "平台：固定不动"), ("wood", "木板：开始后可被推动"), ("barrel", "木桶：开始后可滚动"),
        ("rotate_wood", "旋转木板：绕轴转动"), ("add_mass", "增重：小球质量加倍"), ("del_mass", "减重：小球质量减半"),
        ("add_speed", "加速：下一次推力十倍"),
    };

    static void Editor()
    {
        // This camera is shared by Props, the pan buttons and the zoom control.
        var camera = Add<Camera>(Obj("Main Camera"));
        var list = Obj("Props");
        var props = Add<Props>(list);
        props.main_camera = camera;
        props.button_list = Obj("Prop_list", Obj("Prop_scroll", list));
        var listButton = Btn<Have_prop_click>("Prop_list_button", null, "dj");
        Txt("Text", listButton.gameObject);
        props.have_prop_button = Engine.Prefab(listButton.gameObject).GetComponent<Button>();
        // Five input fields in the order K, C, X, Y, Z; the same instances go to Props and to
        // Set_size (K, C), Set_position (X, Y) and Set_angle (Z).
        var fields = Array.ConvertAll(new[] { "K", "C", "X", "Y", "Z" }, name => Add<InputField>(Obj(name, list)));
        (props.prop_k, props.prop_c, props.prop_x, props.prop_y, props.prop_z) = (fields[0], fields[1], fields[2], fields[3], fields[4]);
        props.text_game_name = Txt("Level_name", list);
        var add = Btn<Add_Prop_Botton>("Add", null, "Add_prop");
        add.prop_lsit = list;
        var info = Txt("Prop_info");
        // One button per Menu entry, named Menu_ plus the resource; all share the Prop_info text
        // and the Add button, and prop_name equals resource_name.
        foreach (var (resource, description) in Menu)
        {
            var entry = Btn<Prop_Button>("Menu_" + resource, null, "Click_Botton");
            entry.prop_name = entry.resource_name = resource;
            entry.prop_data = description;
            entry.data_text = info;
            entry.add_button = add.GetComponent<Button>();
        }
        Btn<Delete_Prop_Button>("Delete", null, "Delete_prop").prop_lsit = list;
        // Arrow buttons step 0.1 along one axis; Reset_position calls ReMove_Prop with both steps
        // zero.
        foreach (var (name, x, y) in new (string, float, float)[] { ("Up", 0, 0.1f), ("Down", 0, -0.1f), ("Left", -0.1f, 0), ("Right", 0.1f, 0), ("Reset_position", 0, 0) })
        {
            var move = Btn<Move_Prop_Button>(name, null, name == "Reset_position" ? "ReMove_Prop" : "Move_Prop");
            (move.prop_lsit, move.x, move.y) = (list, x, y);
        }
        // Wider and Narrower change k by 0.2 either way, Taller and Shorter change c; Reset_scale
        // calls ReScale_Prop.
        foreach (var (name, k, c) in new (string, float, float)[] { ("Wider", 0.2f, 0), ("Narrower", -0.2f, 0), ("Taller", 0, 0.2f), ("Shorter", 0, -0.2f), ("Reset_scale", 0, 0) })
        {
            var scale = Btn<Scale_Prop_Button>(name, null, name == "Reset_scale" ? "ReScale_Prop" : "Scale_Prop");
            (scale.prop_lsit, scale.k, scale.c) = (list, k, c);
        }
        // Rotation steps are 5 either way in z; Reset_angle calls ReRotate_Prop.
        foreach (var (name, z) in new[] { ("Turn_left", 5), ("Turn_right", -5), ("Reset_angle", 0) })
        {
            var rotate = Btn<Rotate_prop_Button>(name, null, name == "Reset_angle" ? "ReRotate_Prop" : "Rotate_Prop");
            (rotate.prop_lsit, rotate.z) = (list, z);
        }
        var size = Btn<InputSet_Prop_k_c_Button>("Set_size", null, "Apply_Set");
        (size.prop_lsit, size.prop_k, size.prop_c) = (list, fields[0], fields[1]);
        var position = Btn<InputSet_Prop_x_y_Button>("Set_position", null, "Apply_Set");
        (position.prop_lsit, position.prop_x, position.prop_y) = (list, fields[2], fields[3]);
        var angle = Btn<InputSet_Prop_z_Button>("Set_angle", null, "Apply_Set");
        (angle.prop_lsit, angle.prop_z) = (list, fields[4]);
        // Camera pan steps are one unit along x or y.
        foreach (var (name, x, y) in new[] { ("Camera_up", 0, 1), ("Camera_down", 0, -1), ("Camera_left", -1, 0), ("Camera_right", 1, 0) })
        {
            var pan = Btn<Move_camera_button>(name, null, "click");
            (pan.main_camera, pan.x, pan.y) = (camera, x, y);
        }
        var zoom = Add<Scale_Camera>(Obj("Zoom"));
        zoom.main_camera = camera;
        // The zoom slider starts at the camera's orthographicSize and its change event calls
        // scale_camera, so "type Zoom 3" in Game sets the value and invokes it.
        zoom.slider = Add<Slider>(zoom.gameObject);
        zoom.slider.value = camera.orthographicSize;
        zoom.slider.onValueChanged.AddPersistentListener(zoom, "scale_camera");
        // Save and Save_run both act on the Props object.
        Btn<Save_Props_Button>("Save", null, "Save_Props").prop_lsit = list;
        Btn<Save_Run_Button>("Save_run", null, "Save_Run").prop_lsit = list;
        Btn<Return_main_button>("Back", null, "return_main");
    }

    static void Run()
    {
        var camera = Obj("Main Camera");
        Add<Camera>(camera);
        // Play_game, create_props, Map_data and Upload_rate all live on the camera object,
        // alongside the Camera.
        var play = Add<Play_game>(camera);
        var create = Add<create_props>(camera);
        var map = Add<Map_data>(camera);
        Add<Upload_rate>(camera);
        // Level_title is shared: Play_game holds the object and Map_data its Text; the hidden
        // Level_subtitle is likewise handed to both.
        play.map_name_text = Obj("Level_title");
        map.map_name_text = Add<Text>(play.map_name_text);
        play.map_title_text = map.map_title_text = Txt("Level_subtitle", null, "", false).gameObject;
        play.text_time = Txt("Time_text");
        play.text_motor = Txt("Motor_text");
        // The pass and best-result labels start hidden with their fixed texts.
        play.passtext = Txt("Pass_text", null, "通关", false).gameObject;
        play.passtime = Txt("Pass_time", null, "", false).gameObject;
        play.text_new_best_result = Txt("New_best", null, "新纪录", false).gameObject;
        play.text_old_best_result = Txt("Old_best", null, "", false).gameObject;
        // Forward pushes with 100 and Backward with -100; both start hidden, and create_props
        // holds Forward as ckan1 and Backward as ckan2.
        foreach (var (name, speed) in new[] { ("Forward", 100), ("Backward", -100) })
        {
            var push = Btn<Speed_Button>(name, null, "click", false);
            (push.Speed_Size, push.main_camera) = (speed, camera);
            if (speed > 0) create.ckan1 = push.gameObject;
            else create.ckan2 = push.gameObject;
        }

        // The hidden mark panel holds the Rate button and the Difficulty and Fun dropdowns wired
        // to Close_upload_mark.
        play.panel_upload_mark = Obj("Mark_panel", null, false);
        var mark = Add<Upload_mark>(play.panel_upload_mark);
        mark.upload_text = Txt("Mark_text", play.panel_upload_mark);
        var rate = Btn<Close_upload_mark>("Rate", play.panel_upload_mark, "close");
        (rate.upload_mark_panel, rate.main_camera) = (play.panel_upload_mark, camera);
        rate.diffculty = Add<Dropdown>(Obj("Difficulty", play.panel_upload_mark));
        rate.fun = Add<Dropdown>(Obj("Fun", play.panel_upload_mark));

        // The upload button and panel start hidden; Submit lives in Upload_form, which the close
        // and retry buttons also receive as upload_button.
        var open = Btn<Open_Upload_button>("Upload_button", null, "open", false);
        play.button_upload_map = open.gameObject;
        var panel = Obj("Upload_panel", null, false);
        open.upload_gameObject = panel;
        var upload = Add<Upload_map>(panel);
        upload.map_upload_data = Obj("Upload_form", panel);
        var submit = Btn<Submit_Upload_button>("Submit", upload.map_upload_data, "submit_upload");
        submit.map_name = Txt("Upload_name", upload.map_upload_data);
        submit.map_title = Txt("Upload_title", upload.map_upload_data);
        submit.gameobject_upload_map = panel;
        upload.map_uploading_tishi = Obj("Uploading", panel, false);
        upload.map_upload_success_tishi = Obj("Upload_success", panel, false);
        upload.map_upload_failed_tishi = Obj("Upload_failed", panel, false);
        // Close_upload sits inside the success hint and Retry inside the failure hint, each
        // holding that hint as this_parent.
        var close = Btn<Upload_map_close_button>("Close_upload", upload.map_upload_success_tishi, "click");
        (close.this_parent, close.upload_panel) = (upload.map_upload_success_tishi, panel);
        (close.upload_tishi, close.upload_button) = (upload.map_uploading_tishi, upload.map_upload_data);
        var retry = Btn<Rest_Upload_map>("Retry", upload.map_upload_failed_tishi, "click");
        (retry.this_parent, retry.upload_tishi, retry.upload_button) = (upload.map_upload_failed_tishi, upload.map_uploading_tishi, upload.map_upload_data);
        Btn<Re_start>("Restart", null, "re_start");
        Btn<Back_Main>("Exit", null, "back_main");
    }
}
