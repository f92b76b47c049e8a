/*
 * Drives the engine while a pointer holds this button. Pointer down sets a held flag, and pointer
 * up or exit clears it. While the flag is set, FixedUpdate pushes the ball through Play_game at
 * most once per 0.1 s. click sends one push at a tenth of the strength.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 发动机脚本，用接口写，长按时能不断触发，而button冲石方法只能检测到点击触发一次
/// </summary>
public class Speed_Button : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    /// <summary>
    /// 储存speed的数值 >0前进 <0后退
    /// </summary>
    public int Speed_Size;
    /// <summary>
    /// 允许每次update后都调用Update_Ball_Speed，施加speed，保证持续加油
    /// </summary>
    public GameObject main_camera;
    /// <summary>
    /// 游戏逻辑对象
    /// </summary>
    private Play_game play_Game;
    /// <summary>
    /// 被按下标记
    /// </summary>
    private bool isDown;
    /// <summary>
    /// 上一次update中监测到isDown的时间
    /// </summary>
    private float lastIsDownTime;
    /// <summary>
    /// 延时监测isDown时间
    /// </summary>
    private float delay = 0.1f;

    private void Start()
    {
        play_Game = main_camera.GetComponent<Play_game>();
    }
    /// <summary>
    /// 点击的时候执行
    /// </summary>
    public void click()
    {
        // Speed_Size 30 gives 3. The cast truncates, so values from -9 to 9 give 0.
        play_Game.Update_Ball_Speed((int)(Speed_Size * 0.1));
    }

    private void FixedUpdate()
    {
        // OnPointerDown stamps the time, so the first held push comes just over 0.1 s after the
        // press, and later pushes come at the same interval.
        if (isDown && (Time.time - lastIsDownTime) > delay)
        {
            lastIsDownTime = Time.time;
            //调用接口施加一个speed 不然的话只能推一下渲染小球的动，上面click也调用了Update_Ball_Speed
            play_Game.Update_Ball_Speed(Speed_Size);
        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        isDown = true;
        lastIsDownTime = Time.time;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        isDown = false;
    }
    /// <summary>
    /// Dragging off the button stops the pushes just as releasing it does.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        isDown = false;
    }
}
