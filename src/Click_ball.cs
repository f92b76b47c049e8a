using UnityEngine;

/// <summary>
/// Reports this object's name to the Slect_ball component on itself or a parent.
/// </summary>
public class Click_ball : MonoBehaviour {
    public void click() {
        gameObject.GetComponentInParent<Slect_ball>().slect(gameObject.name);
    }
}
