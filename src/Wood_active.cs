/*
 * Toggles a plank body between frozen with its collider off (close) and free with its collider on
 * (open).
 */
using UnityEngine;

public class Wood_active : MonoBehaviour
{
    public void open() {
        GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        GetComponent<BoxCollider2D>().enabled = true;
    }
    public void setMass(int x, int y)
    {
        // x = 2 and y = 3 give 2 * 3 * 100 = 600.
        GetComponent<Rigidbody2D>().mass = x * y * 100;
    }
    public void close()
    {
        GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        GetComponent<BoxCollider2D>().enabled = false;
    }
}
