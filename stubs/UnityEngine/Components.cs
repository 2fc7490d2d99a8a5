// Stand-in for the Unity engine's built-in components (not the real UnityEngine): renderers,
// text, audio, camera and plain 2D physics. Holders keep what is written to them.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
        public float mass = 1;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            float m = mass > 0 ? mass : 1;
            velocity += mode == ForceMode2D.Impulse ? force / m : force / m * Time.fixedDeltaTime;
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        internal virtual Vector2 Size { get { return Vector2.one; } }

        // The box around the object in world units, scaled by the object's scale.
        internal bool Contains(Vector2 p)
        {
            Vector3 s = transform.lossyScale;
            Vector3 c = transform.position + new Vector3(offset.x * s.x, offset.y * s.y, 0);
            return Mathf.Abs(p.x - c.x) <= Mathf.Abs(Size.x * s.x) / 2 && Mathf.Abs(p.y - c.y) <= Mathf.Abs(Size.y * s.y) / 2;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 Size { get { return size; } }
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    public class DistanceJoint2D : Joint2D { }
    public class HingeJoint2D : Joint2D { }

    public class Collision2D
    {
        public Collision2D(GameObject other)
        {
            gameObject = other;
            collider = other.GetComponent<Collider2D>();
        }
        public GameObject gameObject { get; private set; }
        public Collider2D collider { get; private set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        // A point test: the collider under the point, nearest the camera (lowest z) first.
        static RaycastHit2D At(Vector2 point)
        {
            Collider2D best = null;
            foreach (GameObject go in Engine.SceneObjects(false))
                foreach (Collider2D c in go.GetComponents<Collider2D>())
                    if (c.enabled && c.Contains(point) && (best == null || c.transform.position.z < best.transform.position.z)) best = c;

            return new RaycastHit2D { collider = best };
        }
        /// <summary>
        /// Both overloads ignore direction and distance and test only the origin point, so they hit
        /// only a collider under the origin, while Unity's Raycast casts along the direction and
        /// can hit a collider anywhere on that path.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return At(origin); }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return At(origin); }
        public static RaycastHit2D GetRayIntersection(Ray ray) { return At(ray.origin); }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    public class CharacterController : Component
    {
        /// <summary>
        /// Moves by the full motion with no collision or sliding, unlike Unity's
        /// CharacterController.
        /// </summary>
        public void Move(Vector3 motion) { transform.position += motion; }
    }

    public class Texture : Object { }

    public class Sprite : Object
    {
        public Texture texture = new Texture();
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class ParticleSystemRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        readonly Dictionary<int, Vector3> points = new Dictionary<int, Vector3>();
        public void SetPosition(int index, Vector3 position) { points[index] = position; }
        public Vector3 GetPosition(int index) { Vector3 p; return points.TryGetValue(index, out p) ? p : Vector3.zero; }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public float volume = 1;
        /// <summary>
        /// Plays nothing in this stub; Unity's AudioSource.Play starts its clip.
        /// </summary>
        public void Play() { }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.SceneObjects(false))
                    if (go.tag == "MainCamera" && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        float UnitsPerPixel { get { return orthographicSize * 2 / Screen.height; } }

        /// <summary>
        /// Treats the camera as orthographic and unrotated and adds p.z to the camera's z, while
        /// Unity uses the camera's projection and rotation.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
        }
        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 w = ScreenToWorldPoint(p);
            return new Ray(new Vector3(w.x, w.y, transform.position.z), Vector3.forward);
        }
    }
}
