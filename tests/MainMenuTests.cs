/*
 * Main menu tests boot the game, which waits until main has loaded, then click through the menu.
 * They check music control, ball skins, the local and online tabs, and local level handling. Level
 * data is written into PlayerPrefs before booting wherever the menu must list saved levels.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : HostTest
{
    /// <summary>
    /// Counts active objects carrying Audio_control, so a second music object made on returning to
    /// main would show as 2.
    /// </summary>
    static int MusicObjects => Engine.Active.Count(o => o.GetComponent<Audio_control>() != null);

    [Fact]
    public void Music_starts_once_and_the_button_pauses_and_plays_it()
    {
        StartGame();
        // The test reads the playing flag from the AudioSource of the object kept in
        // Load_audio.bgm_audio.
        var music = Load_audio.bgm_audio.GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Do("click Open_settings", "click Music_button");
        Assert.False(music.isPlaying);
        Assert.NotNull(Find("Music_off"));
        Assert.Null(Find("Music_on"));
        Do("click Music_button");
        Assert.True(music.isPlaying);
        // Going to the editor and back must not add another music object, and the settings button
        // must still pause the same AudioSource.
        Do("click Create_map", "click Back", "click Open_settings", "click Music_button");
        Assert.Equal(1, MusicObjects);
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void Choosing_a_skin_moves_the_arrow_and_shows_its_sprite()
    {
        StartGame();
        Do("click Open_balls");
        // The arrow is the Text child of the chosen skin's entry, so only one entry shows it at a
        // time.
        Assert.True(Find("ball").transform.Find("Text").gameObject.activeSelf);
        Do("click ball3");
        Assert.False(Find("ball").transform.Find("Text").gameObject.activeSelf);
        Assert.True(Find("ball3").transform.Find("Text").gameObject.activeSelf);
        Assert.Equal("ball3", PlayerPrefs.GetString("ball_name"));
        Do("click Close_balls");
        Assert.Null(Find("Balls"));
        // After the panel closes, the main menu's Ball_image shows the sprite named after the
        // chosen skin.
        Assert.Equal("ball3", Get<Image>("Ball_image").overrideSprite.name);
    }

    [Fact]
    public void Tabs_show_their_group_and_hide_the_other()
    {
        StartGame();
        Do("click Local_tab");
        Assert.NotNull(Find("Local_list"));
        Assert.Null(Find("Online"));
        Do("click Online_tab");
        Assert.NotNull(Find("Sort_hot"));
        Assert.Null(Find("Local_scroll"));
    }

    static void SaveTwoLevels()
    {
        // The saved-level index holds each name with a leading '#', and each level's JSON is
        // stored under its own name.
        PlayerPrefs.SetString("self_create_game", "#first#second");
        PlayerPrefs.SetString("first", RunTests.LevelJson);
        PlayerPrefs.SetString("second", RunTests.LevelJson);
    }

    static string[] LocalNames => Enumerable.Range(0, Find("Local_list").transform.childCount)
        .Select(i => Find("Local_list").transform.GetChild(i).Find("Text").GetComponent<Text>().text).ToArray();

    [Fact]
    public void Local_levels_are_listed_selected_and_deleted()
    {
        SaveTwoLevels();
        StartGame();
        Do("click Local_tab");
        Assert.Equal(new[] { "first", "second" }, LocalNames);
        // Delete_local_map with no level selected leaves both entries.
        Do("click Delete_local_map");
        Assert.Equal(2, LocalNames.Length);
        // Clicking an entry selects it by setting intent_local to 1 and local_string to its name.
        Do("click first");
        Assert.Equal(1, PlayerPrefs.GetInt("intent_local"));
        Assert.Equal("first", PlayerPrefs.GetString("local_string"));
        Do("click Delete_local_map");
        Assert.Equal(new[] { "second" }, LocalNames);
        Assert.Equal("#second", PlayerPrefs.GetString("self_create_game"));
        // Deleting removes the name from the index and leaves an empty string under the level's
        // key.
        Assert.Equal("", PlayerPrefs.GetString("first"));
    }

    [Fact]
    public void Editor_map_needs_a_selected_level()
    {
        SaveTwoLevels();
        StartGame();
        // With no level selected, Editor_map stays on main; once one is selected it leaves main.
        Do("click Local_tab", "click Editor_map");
        Assert.NotNull(Find("Local_tab"));
        Do("click second", "click Editor_map");
        Assert.Null(Find("Local_tab"));
    }

    [Fact]
    public void Start_game_and_create_map_leave_main()
    {
        StartGame();
        Do("click Local_tab", "click Start_Game");
        Assert.Null(Find("Local_tab"));
        // Boots a second time, because Start_Game left main.
        StartGame();
        Do("click Create_map");
        Assert.Null(Find("Create_map"));
    }

    [Fact]
    public void With_no_player_the_login_panel_shows()
    {
        StartGame();
        // PlayerPrefs start empty, so no player is stored and the login panel shows.
        Assert.NotNull(Find("Login_button"));
    }
}
