/*
 * Plays a saved local level end to end through text commands and checks the built scene, the
 * ball's physics and the finish screen. Each test first calls PlayLocalLevel, which writes a
 * six-prop level into PlayerPrefs and opens it from the local list, then drives buttons and
 * triggers with Do and reads objects back by name. ServerTest uploads the same LevelJson.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests : HostTest
{
    static Prop P(string name, int x, int y, int k = 1, int c = 1, int z = 0) => new Prop { name = name, x = x, y = y, k = k, c = c, z = z };

    internal static string LevelJson => JsonUtility.ToJson(new Props_data
    {
        props_data = new[] { P("ball", 100, 20), P("flag", 300, 20), P("wood", 150, 25, 5, 2, 30), P("add_mass", 120, 20), P("del_mass", 130, 20), P("add_speed", 140, 20) }
    });

    /// <summary>Saves a local level as the editor does, and opens it from main's local list.</summary>
    internal static void PlayLocalLevel(string skin = "ball")
    {
        // The level body is stored under its name, and self_create_game holds the single entry
        // #hill, so the Local tab offers one level to click.
        PlayerPrefs.SetString("hill", LevelJson);
        PlayerPrefs.SetString("self_create_game", "#hill");
        PlayerPrefs.SetString("ball_name", skin);
        StartGame();
        Do("click Local_tab", "click hill", "click Start_Game");
    }

    /// <summary>
    /// This is looked up again on each use, as the active object carrying Car_collide, so it
    /// follows whichever ball the current run built.
    /// </summary>
    static Rigidbody2D Ball => Engine.Active.Find(o => o.GetComponent<Car_collide>() != null).GetComponent<Rigidbody2D>();

    [Fact]
    public void A_local_level_is_built_in_the_chosen_skin_with_its_props_inert()
    {
        PlayLocalLevel("ball2");
        // Props land at a tenth of their stored coordinates: the ball at (100, 20) is expected at
        // (10, 2), and the wood at (150, 25) at (15, 2.5).
        AssertAt(10f, 2f, Clone("ball2").position);
        var wood = Clone("wood");
        AssertAt(15f, 2.5f, wood.position);
        // For wood with k 5 and c 2 the expected scale is 1 by 0.4, and z 30 becomes a 30 degree
        // turn. Before the first push it is frozen and weighted 1000.
        Assert.Equal(1f, wood.localScale.x, 3);
        Assert.Equal(0.4f, wood.localScale.y, 3);
        Assert.Equal(30f, wood.eulerAngles.z, 3);
        Assert.Equal(1000f, wood.GetComponent<Rigidbody2D>().mass);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, wood.GetComponent<Rigidbody2D>().constraints);
        Assert.Equal("hill", Get<Text>("Level_title").text);
        Assert.NotNull(Find("Backward"));
    }

    [Fact]
    public void The_first_push_frees_the_ball_and_the_props_and_starts_the_clock()
    {
        PlayLocalLevel();
        Do("click Forward");
        var ball = Ball;
        Assert.Equal(RigidbodyConstraints2D.None, ball.constraints);
        Assert.True(ball.GetComponent<Car_collide>().enabled);
        Assert.True(ball.GetComponent<CircleCollider2D>().enabled);
        Assert.Equal(RigidbodyConstraints2D.None, Clone("wood").GetComponent<Rigidbody2D>().constraints);
        Assert.Equal(0.2f, ball.velocity.x, 3);
        Assert.Null(Find("Level_title"));
        Do("press Forward", "wait 0.9", "release Forward", "click Backward");
        Assert.True(ball.velocity.x > 10);
        Assert.Equal("1秒", Get<Text>("Time_text").text);
        var camera = Find("Main Camera");
        AssertAt(ball.transform.position.x + 1.92f, ball.transform.position.y + 0.96f, camera.transform.position);
        Assert.True(camera.GetComponent<Camera>().orthographicSize > 2.56f * 1.5f);
    }

    [Fact]
    public void Mass_triggers_double_and_halve_within_one_step_each_way()
    {
        PlayLocalLevel();
        // Mass stays within one step of its starting 1. Two add_mass touches give 2, not 4, and
        // three del_mass touches then give 0.5, not 0.25.
        Do("click Forward", "touch add_mass", "touch add_mass");
        Assert.Equal(2f, Ball.mass);
        Do("touch del_mass", "touch del_mass", "touch del_mass");
        Assert.Equal(0.5f, Ball.mass);
    }

    [Fact]
    public void Add_speed_makes_the_next_push_ten_times_stronger()
    {
        PlayLocalLevel();
        // Traced: the first push gives 0.2. After add_speed the next push adds 2.0, for 2.2. The
        // push after that adds only 0.2 again, for 2.4.
        Do("click Forward", "touch add_speed", "click Forward");
        Assert.Equal(2.2f, Ball.velocity.x, 3);
        Do("click Forward");
        Assert.Equal(2.4f, Ball.velocity.x, 3);
    }

    [Fact]
    public void The_flag_ends_the_run_and_keeps_the_best_time()
    {
        PlayLocalLevel();
        Do("click Forward", "touch flag");
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, Ball.constraints);
        Assert.NotNull(Find("Pass_text"));
        Assert.Equal("历史最佳：暂无", Get<Text>("Old_best").text);
        Assert.NotNull(Find("New_best"));
        Assert.NotNull(Find("Upload_button"));
        float best = PlayerPrefs.GetFloat("hill#result");
        Assert.Equal("用时：" + best + "秒", Get<Text>("Pass_time").text);

        // The second run waits a whole second before reaching the flag, so New_best does not
        // appear and the stored best is unchanged.
        Do("click Restart", "click Forward", "wait 1", "touch flag");
        Assert.Null(Find("New_best"));
        Assert.Equal("历史最佳：" + best + "秒", Get<Text>("Old_best").text);
        Assert.Equal(best, PlayerPrefs.GetFloat("hill#result"));
    }

    [Fact]
    public void Restart_reloads_the_level_and_exit_returns_to_main()
    {
        PlayLocalLevel();
        // Restarting mid-run brings the title back and returns the ball to (10, 2). Exit leads to
        // main, recognised by its Create_map button.
        Do("click Forward", "wait 0.5", "click Restart");
        Assert.NotNull(Find("Level_title"));
        AssertAt(10f, 2f, Clone("ball").position);
        Do("click Exit");
        Assert.NotNull(Find("Create_map"));
    }
}
