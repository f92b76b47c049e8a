/*
 * Editor tests open a fresh level from the main menu and check the editor's scene through its
 * objects, buttons and input fields. OpenEditor boots the game, waits for main, then clicks
 * Create_map. Fields, Camera and ListButtons read back the selection's typed values, the camera
 * position and the prop list. Asserted numbers show the input fields holding positions in tenths:
 * x 102.4 reads 1024. They show scale times five: a scale of 0.2 reads 1. Every test starts from
 * empty PlayerPrefs through HostTest's constructor.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EditorTests : HostTest
{
    static void OpenEditor()
    {
        StartGame();
        Do("click Create_map");
    }

    /// <summary>
    /// Reads K, C, X, Y, Z as one string, so one assert checks scale, position and angle together.
    /// </summary>
    static string Fields => string.Join(" ", new[] { "K", "C", "X", "Y", "Z" }.Select(f => Get<InputField>(f).text));
    static Vector3 Camera => Find("Main Camera").transform.position;
    /// <summary>
    /// The prop list has one button per prop, so a new level shows 2: the ball and the flag.
    /// </summary>
    static int ListButtons => Find("Prop_list").transform.childCount;

    [Fact]
    public void A_new_level_has_the_frozen_ball_and_the_selected_flag()
    {
        OpenEditor();
        AssertAt(102f, 33.3f, Clone("ball").position);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, Clone("ball").GetComponent<Rigidbody2D>().constraints);
        // The flag sits 0.4 to the right of the ball; list button 1 is the ball and button 2 the
        // flag, and the selected one is the button made non-interactable.
        AssertAt(102.4f, 33.3f, Clone("flag").position);
        Assert.True(Get<Button>("1").interactable);
        Assert.False(Get<Button>("2").interactable);
        Assert.Equal("1 1 1024 333 0", Fields);
    }

    [Fact]
    public void Add_places_the_picked_prop_inert_beside_the_selection_and_a_plate_by_default()
    {
        OpenEditor();
        Do("click Add");
        // A new prop lands 1 up and 1 right of the selection: flag (102.4, 33.3) gives plate
        // (103.4, 34.3). The new prop becomes the selection, so the barrel is placed one step
        // further, at (104.4, 35.3).
        AssertAt(103.4f, 34.3f, Clone("plate").position);
        Do("click Menu_barrel");
        Assert.Equal("木桶：开始后可滚动", Get<Text>("Prop_info").text);
        Do("click Add");
        var barrel = Clone("barrel");
        AssertAt(104.4f, 35.3f, barrel.position);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, barrel.GetComponent<Rigidbody2D>().constraints);
        Assert.False(barrel.GetComponent<CircleCollider2D>().enabled);
        Assert.False(Get<Button>("4").interactable);
    }

    [Fact]
    public void Add_stops_at_200_props()
    {
        OpenEditor();
        var add = Get<Button>("Add");
        // Invokes onClick directly 205 times without frames in between, then runs one frame; the
        // list must stop at 200 buttons, counting the ball and the flag.
        for (int i = 0; i < 205; i++) add.onClick.Invoke();
        Do("wait 0.02");
        Assert.Equal(200, ListButtons);
    }

    [Fact]
    public void A_list_button_selects_its_prop_and_the_camera_follows()
    {
        OpenEditor();
        Do("click 1");
        Assert.Equal("1 1 1020 333 0", Fields);
        AssertAt(102f, 33.3f, Camera);
        Assert.False(Get<Button>("1").interactable);
        Assert.True(Get<Button>("2").interactable);
    }

    [Fact]
    public void Taps_and_holds_move_scale_and_turn_the_selection()
    {
        OpenEditor();
        // One tap each moves up by 0.1, widens by 0.2 (0.2 to 0.4) and turns right by 5 degrees,
        // which reads as 355.
        Do("click Add", "click Up", "click Wider", "click Turn_right");
        var plate = Clone("plate");
        AssertAt(103.4f, 34.4f, plate.position);
        Assert.Equal(0.4f, plate.localScale.x, 3);
        Assert.Equal(0.2f, plate.localScale.y, 3);
        Assert.Equal(355f, plate.eulerAngles.z, 3);
        // The 0.5 s hold on Right moves x from 103.4 to 104.9, and the 0.3 s hold on Taller raises
        // the height from 0.2 to 1.2. The fields then read scale 2 and 6, position 1049 and 344,
        // and angle 355.
        Do("press Right", "wait 0.5", "release Right", "press Taller", "wait 0.3", "release Taller");
        AssertAt(104.9f, 34.4f, plate.position);
        Assert.Equal(1.2f, plate.localScale.y, 3);
        Assert.Equal("2 6 1049 344 355", Fields);
    }

    [Fact]
    public void Each_reset_restores_only_its_own_part()
    {
        OpenEditor();
        // Reset_position sends the plate to the origin and the camera follows it there, while the
        // Wider and Turn_left changes stay until their own resets.
        Do("click Add", "click Wider", "click Turn_left", "click Reset_position");
        var plate = Clone("plate");
        AssertAt(0, 0, plate.position);
        AssertAt(0, 0, Camera);
        Assert.Equal(0.4f, plate.localScale.x, 3);
        Do("click Reset_scale");
        Assert.Equal(0.2f, plate.localScale.x, 3);
        Assert.Equal(5f, plate.eulerAngles.z, 3);
        Do("click Reset_angle");
        Assert.Equal(0f, plate.eulerAngles.z, 3);
    }

    [Fact]
    public void Typed_values_apply_and_a_size_of_zero_changes_nothing()
    {
        OpenEditor();
        // K 5 and C 10 give scale 1 by 2, X 505 and Y -12 give (50.5, -1.2), and Z 45 gives 45
        // degrees.
        Do("click Add", "type K 5", "type C 10", "click Set_size", "type X 505", "type Y -12", "click Set_position", "type Z 45", "click Set_angle");
        var plate = Clone("plate");
        Assert.Equal(1f, plate.localScale.x, 3);
        Assert.Equal(2f, plate.localScale.y, 3);
        AssertAt(50.5f, -1.2f, plate.position);
        Assert.Equal(45f, plate.eulerAngles.z, 3);
        // With K at 0, Set_size leaves the width at 1.
        Do("type K 0", "click Set_size");
        Assert.Equal(1f, plate.localScale.x, 3);
    }

    [Fact]
    public void Delete_removes_the_selection_but_keeps_the_ball_and_the_flag()
    {
        OpenEditor();
        Do("click Add", "click Delete");
        Assert.Null(Clone("plate"));
        Assert.Equal(2, ListButtons);
        // After the plate is gone, Delete on the flag, then on the ball once it is selected,
        // removes neither, so the list stays at 2.
        Do("click Delete", "click 1", "click Delete");
        Assert.NotNull(Clone("flag"));
        Assert.NotNull(Clone("ball"));
        Assert.Equal(2, ListButtons);
    }

    [Fact]
    public void Camera_buttons_pan_and_the_slider_zooms()
    {
        OpenEditor();
        Do("click Camera_up");
        // Camera_up moves the camera 1 up from the flag; holding Camera_left for 0.3 s moves it 4
        // left, from 102.4 to 98.4.
        AssertAt(102.4f, 34.3f, Camera);
        Do("press Camera_left", "wait 0.3", "release Camera_left");
        AssertAt(98.4f, 34.3f, Camera);
        Do("type Zoom 8");
        Assert.Equal(8f, Find("Main Camera").GetComponent<Camera>().orthographicSize);
    }

    [Fact]
    public void Save_stores_the_level_under_its_name_or_the_next_number()
    {
        OpenEditor();
        // The first Save has no name and stores the level as "1"; the second stores it as "hill".
        // self_create_game then lists both names, each with a leading '#'. In the stored level
        // JSON, the flag's x is kept in tenths (1024).
        Do("click Save", "type Level_name hill", "click Save");
        Assert.Equal("#1#hill", PlayerPrefs.GetString("self_create_game"));
        var level = JsonUtility.FromJson<Props_data>(PlayerPrefs.GetString("hill"));
        Assert.Equal(new[] { "ball", "flag" }, level.props_data.Select(p => p.name));
        Assert.Equal(1024, level.props_data[1].x);
    }

    [Fact]
    public void Save_run_marks_the_level_and_opens_run_game()
    {
        OpenEditor();
        Do("type Level_name hill", "click Save_run");
        Assert.Equal("hill", PlayerPrefs.GetString("local_string"));
        Assert.Equal(1, PlayerPrefs.GetInt("intent_local"));
        // Props is gone because Save_run leaves the editor scene.
        Assert.Null(Find("Props"));
    }

    [Fact]
    public void A_saved_level_opens_in_the_editor_restored_once()
    {
        OpenEditor();
        Do("click Menu_wood", "click Add", "type K 5", "type C 10", "click Set_size", "click Turn_left",
           "type Level_name hill", "click Save", "click Back", "click Local_tab", "click hill", "click Editor_map");
        var wood = Clone("wood");
        AssertAt(103.4f, 34.3f, wood.position);
        Assert.Equal(2f, wood.localScale.y, 3);
        Assert.Equal(5f, wood.eulerAngles.z, 3);
        // A restored prop keeps its Rigidbody2D mass and stays frozen while editing.
        Assert.Equal(5000f, wood.GetComponent<Rigidbody2D>().mass);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, wood.GetComponent<Rigidbody2D>().constraints);
        Assert.Equal(3, ListButtons);
        // Creating a new map afterwards starts from the two base props, not from the level opened
        // before.
        Do("click Back", "click Create_map");
        Assert.Equal(2, ListButtons);
    }
}
