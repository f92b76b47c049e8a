/*
 * Runs a level from the camera. It tracks the ball given through SetBall and starts the clock and
 * unfreezes the ball on the first engine push. It applies forces sent by Speed_Button, and on pass
 * it shows the time, updates the stored best result and offers upload or rating. Each frame the
 * camera follows the ball and widens its orthographic view as speed rises. is_add_speed is shared
 * state: the ball's triggers set it and the next push consumes it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏逻辑
/// </summary>
public class Play_game : MonoBehaviour
{
    /// <summary>
    /// 游戏界面显示的地图名
    /// </summary>
    public GameObject map_name_text;
    /// <summary>
    /// 游戏界面显示的地图标题
    /// </summary>
    public GameObject map_title_text;
    /// <summary>
    /// 渲染小球对象
    /// </summary>
    private GameObject ball;
    /// <summary>
    /// 通关后显示的通关文本
    /// </summary>
    public GameObject passtext;
    /// <summary>
    /// 通关后显示的通关时间文本
    /// </summary>
    public GameObject passtime;

    /// <summary>
    /// 显示游戏界面游戏时间
    /// </summary>
    public Text text_time;
    /// <summary>
    /// 显示游戏界面马达功率（已经过期）
    /// </summary>
    public Text text_motor;
    /// <summary>
    /// 新的最好记录通知文本
    /// </summary>
    public GameObject text_new_best_result;
    /// <summary>
    /// 旧的最好记录文本
    /// </summary>
    public GameObject text_old_best_result;
    /// <summary>
    /// 通关后给玩家上传地图的按钮
    /// </summary>
    public GameObject button_upload_map;
    /// <summary>
    /// 通关后给玩家上传评价的面板
    /// </summary>
    public GameObject panel_upload_mark;

    /// <summary>
    /// 开始游戏时间
    /// </summary>
    float start_time;
    /// <summary>
    /// 游戏开始标记
    /// </summary>
    bool isStart;
    /// <summary>
    /// 通关花费时间
    /// </summary>
    float spend_time;
    /// <summary>
    /// 加速碰撞体触发后为true，渲染小球的物体检测离开触发体后改为false
    /// （改为公共变量是因为编写脚本的时候没看见有这个函数）
    /// 另外这个变量在每次跃迁或者离开加速区域时都会重置false，防止反复触发
    /// </summary>
    public bool is_add_speed;

    /// <summary>
    /// 向游戏类型中添加小球的params
    /// </summary>
    /// <param name="ball"></param>
    public void SetBall(GameObject ball)
    {
        // Must run before Update_Ball_Speed, pass or the ball tracking in Update can use ball. It
        // also gives the ball's Car_collide this camera so its triggers reach this script.
        this.ball = ball;
        //向相机绑定的变量赋值
        ball.GetComponent<Car_collide>().main_camera = gameObject;
    }
    /// <summary>
    /// 发动机触发器，向for脚本更新了速度值
    /// </summary>
    /// <param name="speed"></param>
    public void Update_Ball_Speed(int speed)
    {
        // The first push of a run unfreezes the ball, turns on its collision script and collider,
        // opens the warp gates and starts the timer. Later calls only add force.
        if (!isStart) {
            ball.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
            ball.GetComponent<Car_collide>().enabled = true;
            ball.GetComponent<CircleCollider2D>().enabled = true;

            isStart = true;
            //开始创建折跃门
            GetComponent<create_props>().open_gt_active();
            start_time = Time.time;

            map_name_text.SetActive(false);
            map_title_text.SetActive(false);
        }

        // A boosted push is ten times stronger and clears the flag, so it applies once. Speed 5
        // gives a force of 50, and later pushes give 5 until the ball enters a speed zone again.
        if (is_add_speed)
        {
            ball.GetComponent<Rigidbody2D>().AddForce(new Vector2(speed * 10, 0));
            //离开加速区域后更新false
            is_add_speed = false;
        }
        else
        {
            ball.GetComponent<Rigidbody2D>().AddForce(new Vector2(speed, 0));
        }
    }

    /// <summary>
    /// 通关对象调用
    /// </summary>
    public void pass()
    {
        spend_time = Time.time - start_time;
        //冻结小球刚体
        ball.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        passtext.SetActive(true);
        passtime.GetComponent<Text>().text = "用时：" + spend_time + "秒";
        passtime.SetActive(true);
        //刷新通关界面最佳记录
        refurbish_best_result(spend_time);
        // Local maps offer the map-upload button. Online maps open the rating panel and hand the
        // time to Upload_mark.
        if (GetComponent<Map_data>().Get_intent_local())
        {
            button_upload_map.SetActive(true);
        }
        else
        {
            panel_upload_mark.SetActive(true);
            panel_upload_mark.GetComponent<Upload_mark>().Set_mark(spend_time);
            panel_upload_mark.GetComponent<Upload_mark>().upload();
        }
    }

    private void Update()
    {
        if (ball != null)
        {
            // The zoom target is 2.56 * (1 + speed / 10), with the extra part capped at 2.5. Speed
            // 10 gives 5.12, and any speed of 25 or more gives 8.96. Each frame closes 10% of the
            // gap to the target.
            float offest_size = ball.GetComponent<Rigidbody2D>().velocity.magnitude;
            offest_size *= 0.1f;
            if (offest_size > 2.5f)
            {
                offest_size = 2.5f;
            }
            //2.56随便填的数值，为了让画面效果顺滑（小球速度和相机放大比不是线性的）
            GetComponent<Camera>().orthographicSize += (2.56f * (1 + offest_size) - GetComponent<Camera>().orthographicSize) * 0.1f;
            // Keeps the camera offset right and up from the ball, at z -10 in front of the 2D
            // scene.
            transform.position = new Vector3(ball.transform.position.x + 1.92f, ball.transform.position.y + 0.96f, -10f);
        }

        //显示游戏界面游戏时间
        if (isStart)
        {
            text_time.text = (int)(Time.time - start_time) + "秒";
        }

    }

    /// <summary>
    /// 刷新游戏界面最佳记录
    /// </summary>
    /// <param name="new_result"></param>
    public void refurbish_best_result(float new_result) {
        string map_name = string.Empty;
        string old_result = "历史最佳：暂无";
        // Best results are only read or stored for local maps. Online maps leave map_name empty
        // and show the default no-record text.
        int intent_local = PlayerPrefs.GetInt("intent_local", -1);
        if (intent_local == 1)
        {
            map_name = PlayerPrefs.GetString("local_string", string.Empty);
        }
        if (!map_name.Equals(string.Empty))
        {
            //可能没有数据返回0
            float result = PlayerPrefs.GetFloat(map_name + "#result", 0);
            // 0 means no saved result, so a first finish always becomes the best. After that only
            // a shorter time replaces it: with 12.5 saved, a new 10.2 is stored and the new-best
            // notice appears, while the old text still shows 12.5.
            if (result != 0)
            {
                old_result = "历史最佳：" + result + "秒";
            }
            if (new_result < result || result == 0)
            {
                PlayerPrefs.SetFloat(map_name + "#result", new_result);
                text_new_best_result.SetActive(true);
            }
        }
        text_old_best_result.GetComponent<Text>().text = old_result;
        text_old_best_result.SetActive(true);
    }
}
