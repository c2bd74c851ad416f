// A plain stand-in for the Unity engine: camera, sprites, 2D colliders and bodies, sound and
// particles. They keep their state; nothing is drawn or played.
using System.Linq;

namespace UnityEngine
{
    // Orthographic, on the stand-in's fixed portrait screen.
    public class Camera : Behaviour
    {
        float? fixedAspect;
        public float orthographicSize = 5;

        public float aspect
        {
            get => fixedAspect ?? (float)EngineStandIn.ScreenWidth / EngineStandIn.ScreenHeight;
            set => fixedAspect = value;
        }

        /// <summary>
        /// In this stub the first active, enabled camera in scene order counts as main; Unity
        /// instead takes an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => EngineStandIn.Objects().Where(o => o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x / EngineStandIn.ScreenWidth - 0.5f) * 2 * orthographicSize * aspect,
                               c.y + (p.y / EngineStandIn.ScreenHeight - 0.5f) * 2 * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var c = transform.position;
            return new Vector3(((w.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * EngineStandIn.ScreenWidth,
                               ((w.y - c.y) / (2 * orthographicSize) + 0.5f) * EngineStandIn.ScreenHeight, w.z - c.z);
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Collider2D : Behaviour
    {
        public virtual bool OverlapPoint(Vector2 point) => false;
    }

    // A box of size about the object's world position plus offset; a disabled one holds no point.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);

        /// <summary>
        /// Only position and offset are used here; Unity also applies the object's scale and
        /// rotation to the box.
        /// </summary>
        public override bool OverlapPoint(Vector2 point)
        {
            if (!isActiveAndEnabled) return false;
            var c = transform.position;
            return System.Math.Abs(point.x - c.x - offset.x) <= size.x / 2 && System.Math.Abs(point.y - c.y - offset.y) <= size.y / 2;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 position => transform.position;
        public void MovePosition(Vector2 position) => transform.position = position;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float time, volume = 1;
        public bool loop, isPlaying;

        public void Play()
        {
            isPlaying = true;
            EngineStandIn.SoundsStarted.Add(clip == null ? "(no clip)" : clip.name);
        }

        public void Pause() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}
