/*
 * Switches a hinged plank between frozen, with its collider and hinge off (close), and free, with
 * its collider and hinge on (open). setMass sets its weight from its size.
 */
using UnityEngine;

public class Rotate_wood_active : MonoBehaviour
{
    public void open()
    {
        GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        GetComponent<BoxCollider2D>().enabled = true;
        GetComponent<HingeJoint2D>().enabled = true;
    }
    public void setMass(int x, int y)
    {
        // x = 1 and y = 4 give 800, which is heavier per unit than Wood_active's factor of 100.
        GetComponent<Rigidbody2D>().mass = x * y * 200;
    }
    public void close()
    {
        GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<HingeJoint2D>().enabled = false;
    }
}
