/*
 * Sits on the ball and reacts to tagged trigger zones. A flag ends the level through Play_game,
 * red and green zones halve or double the rigidbody mass within a two-step window, and a speed
 * zone raises Play_game's boost flag while the ball is inside it. main_camera must be set before
 * Start runs, which Play_game.SetBall does.
 */
using UnityEngine;

/// <summary>
/// 这个class挂载在渲染小球的物体上
/// </summary>
public class Car_collide : MonoBehaviour
{
    /// <summary>
    /// 用户editor层给的接口，为了防止触发，所以不用GetChild，已经可以使用
    /// </summary>
    public GameObject main_camera;

    private Play_game play_Game;

    /// <summary>
    /// 为了防止改变连续触发，所以初始化为1，然后触发增幅体积+1，触发减小体积-1
    /// 第二次变大后time为2，不能继续增大
    /// </summary>
    int add_del_mass = 1;

    private void Start()
    {
        play_Game = main_camera.GetComponent<Play_game>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        switch (collision.tag)
        {
            //通关 起始位置为火箭头
            case "flag":
                play_Game.pass();
                break;
            //红色碰撞体：减小体积
            //所以在UI中设置时相应的增加或者减小物体大小
            case "del_mass":
                // add_del_mass stays between 0 and 2 and starts at 1. Two green zones in a row
                // give x2 once and then stop; two red zones give x0.5 once and then stop. Mass
                // therefore stays between half and double its starting value.
                if (add_del_mass != 0) {
                    GetComponent<Rigidbody2D>().mass *= 0.5f;
                    add_del_mass -= 1;
                }
                break;
            //绿色碰撞体：增大体积
            case "add_mass":
                if (add_del_mass != 2)
                {
                    GetComponent<Rigidbody2D>().mass *= 2;
                    add_del_mass += 1;
                }
                break;
            //加速碰撞体
            case "add_speed":
                play_Game.is_add_speed = true;
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Leaving the zone clears the flag. Play_game.Update_Ball_Speed also clears it after one
    /// boosted push.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        switch (collision.tag)
        {
            //加速碰撞体
            case "add_speed":
                play_Game.is_add_speed = false;
                break;


            default:
                break;
        }
    }
}
