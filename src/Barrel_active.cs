/*
 * Toggles a barrel body between frozen with its collider off (close) and free with its collider on
 * (open); setMass sets its weight from its size.
 */
using UnityEngine;

public class Barrel_active : MonoBehaviour
{
    public void open() {
        GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        GetComponent<CircleCollider2D>().enabled = true;
    }
    public void setMass(int x, int y)
    {
        // Mass grows with area: x = 2 and y = 3 give 2 * 3 * 80 = 480.
        GetComponent<Rigidbody2D>().mass = x * y * 80;
    }
    public void close()
    {
        GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        GetComponent<CircleCollider2D>().enabled = false;
    }
}
