// Stand-in for the Unity engine: the built-in components and assets the scripts use. Nothing is
// drawn or heard; where the engine would hand off to the device it says so in one log line.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class ScriptableObject : Object { }

    public class Texture : Object { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Texture mainTexture;

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            mainTexture = source.mainTexture;
            properties = new Dictionary<string, object>(source.properties);
        }

        public void SetFloat(string property, float value) { properties[property] = value; }

        public void SetVector(string property, Vector4 value) { properties[property] = value; }

        public void SetColor(string property, Color value) { properties[property] = value; }
    }

    public class Renderer : Component
    {
        bool ownMaterials;

        public Material[] sharedMaterials = new Material[0];

        /// <summary>
        /// This renderer's own copies of its materials, made on first use.
        /// </summary>
        public Material[] materials
        {
            get
            {
                if (!ownMaterials)
                {
                    sharedMaterials = sharedMaterials.Select(m => new Material(m)).ToArray();
                    ownMaterials = true;
                }
                return (Material[])sharedMaterials.Clone();
            }
        }

        public Material material
        {
            set { sharedMaterials = new[] { value }; ownMaterials = true; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class Camera : Behaviour { }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("AudioSource " + name + " plays " + (clip == null ? "nothing" : clip.name));
        }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip oneShot) { Debug.Log("AudioSource " + name + " plays once " + oneShot.name); }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public class Terrain : Behaviour
    {
        public enum MaterialType { BuiltInStandard, Custom }

        public MaterialType materialType;
        public Material materialTemplate;
    }

    public struct AnimatorStateInfo { }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>
    /// One state: its behaviours enter on the first frame, update each frame after, and exit and
    /// enter again when a trigger is set.
    /// </summary>
    public class Animator : Behaviour
    {
        bool entered;
        string trigger;

        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();

        public void SetBool(string name, bool value) { parameters[name] = value; }

        public void SetInteger(string name, int value) { parameters[name] = value; }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
            trigger = name;
        }

        void Update()
        {
            var info = new AnimatorStateInfo();
            foreach (StateMachineBehaviour behaviour in behaviours)
            {
                if (trigger != null)
                {
                    behaviour.OnStateExit(this, info, 0);
                }
                if (!entered || trigger != null)
                {
                    behaviour.OnStateEnter(this, info, 0);
                }
                else
                {
                    behaviour.OnStateUpdate(this, info, 0);
                }
            }
            if (trigger != null)
            {
                parameters[trigger] = false;
            }
            entered = true;
            trigger = null;
        }
    }

    public class ParticleSystem : Component
    {
        float sizeMultiplier = 1, speedMultiplier = 1, lifetimeMultiplier = 1;

        public MainModule main { get { return new MainModule(this); } }

        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system) { this.system = system; }

            public float startSizeMultiplier { get { return system.sizeMultiplier; } set { system.sizeMultiplier = value; } }
            public float startSpeedMultiplier { get { return system.speedMultiplier; } set { system.speedMultiplier = value; } }
            public float startLifetimeMultiplier { get { return system.lifetimeMultiplier; } set { system.lifetimeMultiplier = value; } }
        }

        /// <summary>Nothing is drawn, so there are no particles to clear or emit.</summary>
        public void Clear() { }

        public void Play() { }
    }

    public enum FullScreenMovieControlMode { Hidden }

    public enum FullScreenMovieScalingMode { Fill }

    public static class Handheld
    {
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            Debug.Log("Handheld.PlayFullScreenMovie " + path);
        }
    }

    public class AndroidJavaObject
    {
        internal readonly string javaName;

        internal AndroidJavaObject(string javaName) { this.javaName = javaName; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
        {
            Debug.Log("Android: " + javaName + "." + fieldName);
            return (T)new AndroidJavaObject(javaName + "." + fieldName);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Debug.Log("Android: " + javaName + "." + methodName + "(" + string.Join(", ", args.Select(a => a is AndroidJavaObject ? ((AndroidJavaObject)a).javaName : a)) + ")");
        }
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUISkin
    {
        public GUIStyle button = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();

        /// <summary>
        /// Pressed when the start taps a screen point inside the rectangle this frame.
        /// </summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            return Input.tap.HasValue && position.Contains(Input.tap.Value);
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        Vector3? destination;

        const float speed = 3.5f;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        void Update()
        {
            if (destination.HasValue)
            {
                Vector3 toTarget = destination.Value - transform.position;
                float step = speed * Time.deltaTime;
                transform.position = toTarget.magnitude <= step ? destination.Value : transform.position + toTarget.normalized * step;
            }
        }
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.EventSystems { }

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        float fill = 1;

        public float fillAmount
        {
            get { return fill; }
            set { fill = System.Math.Max(0, System.Math.Min(1, value)); }
        }
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class CanvasScaler : Behaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize }

        public enum ScreenMatchMode { MatchWidthOrHeight, Expand }

        public ScaleMode uiScaleMode;
        public ScreenMatchMode screenMatchMode;
        public Vector2 referenceResolution = new Vector2(800, 600);
    }
}
