using UnityEngine;

public class Ball_rotate : MonoBehaviour {

    public int i = 0;
    // Use this for initialization
    void Start () {

    }
    
    // Update is called once per frame
    void Update () {
        // This force is added once per frame, so the push depends on the frame rate.
        GetComponent<Rigidbody2D>().AddForce(new Vector2(200f, 0f));

        //测试
        if (i == 1)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(0,0);

        }
    }
}
