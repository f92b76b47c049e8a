/*
 * Shows the saved ball choice on this Image by reading a name from PlayerPrefs and loading that
 * sprite from Resources under UI/.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ball_Image : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Update_ball();
	}

    public void Update_ball() {
        string ball_name = PlayerPrefs.GetString("ball_name", string.Empty);
        // A missing or empty name falls back to ball, and that default is stored.
        if (ball_name.Equals(string.Empty))
        {
            ball_name = "ball";
            PlayerPrefs.SetString("ball_name", "ball");
        }
        gameObject.GetComponent<Image>().overrideSprite = Resources.Load("UI/" + ball_name, typeof(Sprite)) as Sprite;
    }
}
