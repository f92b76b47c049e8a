// Stand-in for Unity's 2D physics and media components: a body moves by its velocity each
// physics step and takes force as velocity; no gravity and no contacts.
namespace UnityEngine
{
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezeAll = 7 }

    public class Rigidbody2D : Component
    {
        public float mass = 1;
        public Vector2 velocity;
        public RigidbodyConstraints2D constraints;

        public void AddForce(Vector2 force)
        {
            if (constraints != RigidbodyConstraints2D.FreezeAll) velocity += force * (Engine.FrameTime / mass);
        }

        internal void Step()
        {
            if (constraints == RigidbodyConstraints2D.FreezeAll) return;
            transform.position += new Vector3(velocity.x * Engine.FrameTime, velocity.y * Engine.FrameTime, 0);
        }
    }

    public class Collider2D : Behaviour { }
    public class CircleCollider2D : Collider2D { }
    public class BoxCollider2D : Collider2D { }
    public class HingeJoint2D : Behaviour { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }

    public class Sprite : Object { }
}
