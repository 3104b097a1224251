// Stand-in for Unity: camera, audio, effects, UI and navigation components, with the state a host shows. Not Unity's code.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        // The enabled camera on an object tagged MainCamera.
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public class AudioSource : Behaviour
    {
        float level = 1;

        public bool playOnAwake = true;

        public bool isPlaying { get; private set; }

        public float volume { get => level; set => level = Math.Clamp(value, 0, 1); }

        public void Play() => isPlaying = true;

        public void Pause() => isPlaying = false;

        void Awake()
        {
            if (playOnAwake && enabled)
                Play();
        }
    }

    public class ParticleSystem : Component
    {
        public bool playOnAwake = true;
    }

    public class LineRenderer : Behaviour
    {
        public readonly Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class Light : Behaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fadeFrom = 1, fadeTo = 1, fadeStart, fadeDuration;

        public Color color = new Color(1, 1, 1, 1);

        // The alpha drawn, which CrossFadeAlpha fades; color stays as it is.
        public float drawnAlpha => fadeDuration <= 0 ? fadeTo : fadeFrom + (fadeTo - fadeFrom) * Math.Min(1, (Time.time - fadeStart) / fadeDuration);

        /// <summary>
        /// ignoreTimeScale is ignored and Time.time is always used; Unity uses unscaled time when
        /// it is true.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fadeFrom = drawnAlpha;
            fadeTo = alpha;
            fadeStart = Time.time;
            fadeDuration = duration;
        }
    }
}

namespace UnityEngine.AI
{
    // Moves its object straight toward the destination at its speed, facing where it goes, and, as
    // Unity's avoidance keeps agents apart, takes no step closer than their radii to another agent.
    public class NavMeshAgent : Behaviour
    {
        bool moving;

        public float speed = 3.5f;
        public float radius = 0.5f;

        public Vector3 destination { get; private set; }

        // Flat distance left to the destination; 0 before the first one.
        public float remainingDistance => moving ? Apart(this, destination) : 0;

        /// <summary>
        /// Always returns true here; Unity's returns false when the destination cannot be
        /// requested.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            moving = true;
            return true;
        }

        void Update()
        {
            Vector3 way = destination - transform.position;
            way.y = 0;
            float step = speed * Time.deltaTime;
            if (!moving || way.magnitude < 0.001f)
                return;
            transform.rotation = Quaternion.Euler(0, (float)(Math.Atan2(way.x, way.z) * 180 / Math.PI), 0);
            Vector3 next = transform.position + (way.magnitude <= step ? way : way * (step / way.magnitude));
            if (!Host.objects.Select(o => o.GetComponent<NavMeshAgent>()).Any(other => other != null && other != this && other.enabled && Apart(other, next) < radius + other.radius && Apart(other, next) < Apart(other, transform.position)))
                transform.position = next;
        }

        static float Apart(NavMeshAgent other, Vector3 point) => new Vector3(other.transform.position.x - point.x, 0, other.transform.position.z - point.z).magnitude;
    }
}

// The scripts name these namespaces in using lines and call nothing in them.
namespace UnityEngine.EventSystems
{
    class Unused
    {
    }
}

namespace UnityEngine.SceneManagement
{
    class Unused
    {
    }
}
