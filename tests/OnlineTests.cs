using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OnlineTests : ServerTest
{
    static Transform List(string name) => Find(name).transform;
    static string Label(Transform t, string child = "Text") => t.Find(child).GetComponent<Text>().text;
    static string[] Levels => Enumerable.Range(0, List("Online_list").childCount).Select(i => Label(List("Online_list").GetChild(i))).ToArray();
    static string Page => Get<Text>("Page_text").text;
    static string[] Ranks => Enumerable.Range(0, List("Rank_list").childCount)
        .Select(i => List("Rank_list").GetChild(i)).Select(r => Label(r) + " " + Label(r, "Text (1)") + " " + Label(r, "Text (2)")).ToArray();

    [Fact]
    public void Register_stores_the_player_and_a_taken_name_is_refused()
    {
        StartGame();
        Do("type User_name alice", "click Login_button");
        Assert.NotNull(Find("Login_success"));
        Assert.Equal("alice", PlayerPrefs.GetString("user_name"));
        Assert.NotEqual("", PlayerPrefs.GetString("user_id"));
        Assert.NotEqual("", PlayerPrefs.GetString("user_jym"));
        Do("wait 1");
        Assert.Null(Find("Login"));
        PlayerPrefs.DeleteAll();
        StartGame();
        Do("type User_name alice", "click Login_button");
        Assert.NotNull(Find("Login_failed"));
        Assert.Equal("", PlayerPrefs.GetString("user_name"));
        Assert.StartsWith("POST https://", SentLine("type User_name carol", "click Login_button"));
    }

    [Fact]
    public void A_new_notice_opens_once_and_open_notice_shows_it_again()
    {
        StartGame();
        // The notice opens by itself the first time after login. After a reboot it stays closed
        // and shows only through Open_notice.
        Do("type User_name bob", "click Login_button", "wait 1");
        Assert.Equal("欢迎", Get<Text>("Notice_text").text);
        Do("click Close_notice");
        Assert.Null(Find("Notice"));
        StartGame();
        Assert.Null(Find("Notice"));
        Do("click Open_notice");
        Assert.Equal("欢迎", Get<Text>("Notice_text").text);
    }

    [Fact]
    public void Levels_are_listed_20_a_page_and_the_page_buttons_stay_in_range()
    {
        var maker = NewPlayer("maker");
        // Forty-five levels at 20 a page make 3 pages, newest first. Page 1 starts at lv45, page 2
        // at lv25, and page 3 holds lv05 to lv01.
        for (int i = 1; i <= 45; i++) Upload(maker, $"lv{i:00}");
        StartGame();
        Assert.Equal("1/3页", Page);
        Assert.Equal(20, Levels.Length);
        Assert.Equal("lv45", Levels[0]);
        // Last_page on page 1 and Next_page on page 3 both leave the page unchanged.
        Do("click Last_page");
        Assert.Equal("1/3页", Page);
        Do("click Next_page");
        Assert.Equal("lv25", Levels[0]);
        Do("type Page_input 3", "click Go_page", "click Next_page");
        Assert.Equal("3/3页", Page);
        Assert.Equal(new[] { "lv05", "lv04", "lv03", "lv02", "lv01" }, Levels);
        // Go_page with an empty input, then with 4, keeps page 3, so the Last_page click that
        // follows gives 2/3.
        Do("click Go_page", "type Page_input 4", "click Go_page", "click Last_page");
        Assert.Equal("2/3页", Page);
    }

    [Fact]
    public void Each_sort_button_orders_the_levels_and_shows_their_figures()
    {
        var maker = NewPlayer("maker");
        // The default order lists the newest upload first: hot, hard, fun. The rates and the
        // single download give each level the lead in its own sort.
        foreach (var level in new[] { "fun", "hard", "hot" }) Upload(maker, level);
        var rater = NewPlayer("rater");
        Post("/game/upload_rate.php", ("mn", "fun"), ("un", "rater"), ("uj", rater.jym), ("fl", "9"), ("dl", "2"));
        Post("/game/upload_rate.php", ("mn", "hard"), ("un", "rater"), ("uj", rater.jym), ("fl", "3"), ("dl", "8"));
        Post("/QQZC/down_map.php", ("mn", "hot"));
        StartGame();
        Assert.Equal(new[] { "hot", "hard", "fun" }, Levels);
        Do("click Sort_fun");
        Assert.Equal("fun", Levels[0]);
        Assert.Equal("有趣度：9", Label(List("Online_list").GetChild(0), "Text (1)"));
        // The active sort's button is the non-interactable one.
        Assert.False(Get<Button>("Sort_fun").interactable);
        Assert.True(Get<Button>("Sort_new").interactable);
        Do("click Sort_difficulty");
        Assert.Equal("hard", Levels[0]);
        Do("click Sort_hot");
        Assert.Equal("hot", Levels[0]);
        Assert.Equal("热度：1", Label(List("Online_list").GetChild(0), "Text (3)"));
    }

    [Fact]
    public void A_level_shows_its_details_and_both_rank_views()
    {
        var maker = NewPlayer("maker");
        Upload(maker, "hill");
        Upload(maker, "flat");
        foreach (var (name, time) in new[] { ("ann", "10"), ("ben", "20"), ("cat", "30") }) Mark(NewPlayer(name), "hill", time);
        // StorePlayer makes me the game's own player, at 25 s between ben and cat.
        Mark(StorePlayer("me"), "hill", "25");
        StartGame();
        Do("click Close_notice", "click hill");
        Assert.Equal("hill", Get<Text>("Map_name").text);
        Assert.StartsWith("制作者：maker\n", Get<Text>("Map_more_data").text);
        // The first view shows the top two and the player's own row, named 我, so cat is left out.
        // Top_100 lists all four by time under real names.
        Assert.Equal(new[] { "第1名 ann 10秒", "第2名 ben 20秒", "第3名 我 25秒" }, Ranks);
        Do("click Top_100");
        Assert.Equal(new[] { "第1名 ann 10秒", "第2名 ben 20秒", "第3名 me 25秒", "第4名 cat 30秒" }, Ranks);
        Assert.False(Get<Button>("Top_100").interactable);
        Do("click My_rank");
        Assert.Equal(3, Ranks.Length);
        Do("click flat");
        // A level without marks shows no rows and no My_rank button.
        Assert.Empty(Ranks);
        Assert.Null(Find("My_rank"));
    }

    [Fact]
    public void An_online_level_is_played_its_time_uploaded_and_rated()
    {
        Upload(NewPlayer("maker"), "hill", "山丘");
        var me = StorePlayer("me");
        StartGame();
        Do("click hill", "click Play_online");
        Assert.Equal("山丘", Get<Text>("Level_subtitle").text);
        Assert.Equal("hill", Get<Text>("Level_title").text);
        // Reaching the flag uploads the time; the following query for this player and level is
        // expected to return code 106.
        Do("click Forward", "touch flag");
        Assert.Equal("成绩上传成功", Get<Text>("Mark_text").text);
        Assert.Equal(106, Post("/QQZC/query_rank.php", ("ui", me.id), ("mn", "hill")).GetProperty("code").GetInt32());
        // Difficulty 3 and Fun 2 are expected to show up on the server as 8 and 9, with one rating
        // counted.
        Do("type Difficulty 3", "type Fun 2", "click Rate");
        Assert.Null(Find("Mark_panel"));
        var level = Listed().GetProperty("data")[0];
        Assert.Equal(9, level.GetProperty("fl").GetDouble());
        Assert.Equal(8, level.GetProperty("dl").GetDouble());
        Assert.Equal(1, level.GetProperty("pn").GetInt32());
        Do("click Restart", "click Forward");
        // Finishing again and rating again send their requests as POSTs to https addresses.
        Assert.StartsWith("POST https://", SentLine("touch flag"));
        Assert.StartsWith("POST https://", SentLine("type Difficulty 3", "type Fun 2", "click Rate"));
    }

    [Fact]
    public void Rate_with_a_dropdown_left_at_zero_only_closes()
    {
        Upload(NewPlayer("maker"), "hill");
        StorePlayer("me");
        StartGame();
        // Difficulty is left at 0 here, so Rate only closes the panel and the fl value stays 0.
        Do("click hill", "click Play_online", "click Forward", "touch flag", "type Fun 2", "click Rate");
        Assert.Null(Find("Mark_panel"));
        Assert.Equal(0, Listed().GetProperty("data")[0].GetProperty("fl").GetDouble());
    }

    [Fact]
    public void A_passed_local_level_is_uploaded_with_a_name_of_2_to_9_characters()
    {
        StorePlayer("me");
        RunTests.PlayLocalLevel();
        // A one-character name keeps the form open and uploads nothing.
        Do("click Forward", "touch flag", "click Upload_button", "type Upload_name a", "click Submit");
        Assert.NotNull(Find("Upload_form"));
        Assert.Equal(0, Listed().GetProperty("map_nums").GetInt32());
        Do("type Upload_name myhill", "type Upload_title 我的山", "click Submit");
        Assert.NotNull(Find("Upload_success"));
        var level = Listed().GetProperty("data")[0];
        Assert.Equal("myhill", level.GetProperty("mn").GetString());
        Assert.Equal("me", level.GetProperty("mu").GetString());
        Do("click Close_upload");
        Assert.Null(Find("Upload_panel"));
        // Reopening the upload panel after a success shows the form again.
        Do("click Upload_button");
        Assert.NotNull(Find("Upload_form"));
        Assert.StartsWith("POST https://", SentLine("type Upload_name yourhill", "click Submit"));
    }

    [Fact]
    public void A_refused_upload_shows_failed_and_retry_brings_the_form_back()
    {
        Upload(NewPlayer("maker"), "myhill");
        StorePlayer("me");
        RunTests.PlayLocalLevel();
        // The name is already taken by maker's level, so the upload fails.
        Do("click Forward", "touch flag", "click Upload_button", "type Upload_name myhill", "click Submit");
        Assert.NotNull(Find("Upload_failed"));
        Do("click Retry");
        Assert.Null(Find("Upload_failed"));
        // A wrong stored token also makes the upload fail, so the server still holds only maker's
        // level.
        PlayerPrefs.SetString("user_jym", "not-the-token");
        Do("type Upload_name newhill", "click Submit");
        Assert.NotNull(Find("Upload_failed"));
        Assert.Equal(1, Listed().GetProperty("map_nums").GetInt32());
    }
}
