// Stand-in for the Unity engine (not Unity's code): time, application, scenes, the camera, and the components
// that only hold state (nothing is drawn or heard; a sound that starts is reported to the host).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Fixed at 0.02 here, whereas Unity lets fixedDeltaTime be set.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
        // The fixed step inside FixedUpdate and physics messages, else a 60th of a second, scaled.
        public static float deltaTime => World.inFixed ? fixedDeltaTime : 1 / 60f * timeScale;
        public static float time => (float)World.time;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static void Quit() => World.quit = true;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public class Renderer : Behaviour { }

    public sealed class Sprite : Object
    {
        internal Vector2 size;
        // A blank placeholder for art: a name and a size in world units.
        public Sprite(string name, Vector2 size)
        {
            this.name = name;
            this.size = size;
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
        public Bounds bounds
        {
            get
            {
                Vector2 s = sprite == null ? Vector2.zero : sprite.size;
                Vector3 l = transform.lossyScale;
                // Centred on the transform and blind to rotation, while Unity's bounds follow the
                // sprite's pivot and the object's rotation.
                return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x * l.x), Mathf.Abs(s.y * l.y), 0));
            }
        }
    }

    public sealed class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];
        public float startWidth = 1, endWidth = 1;
        public void SetPosition(int index, Vector3 position) => points[index] = position;
        public Vector3 GetPosition(int index) => points[index];
    }

    public sealed class RuntimeAnimatorController : Object
    {
        public RuntimeAnimatorController(string name) { this.name = name; }
    }

    public sealed class Animator : Behaviour
    {
        [NonSerialized] Dictionary<string, object> parameters = new Dictionary<string, object>();
        public RuntimeAnimatorController runtimeAnimatorController;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;
    }

    public sealed class AudioClip : Object
    {
        internal float length;
        /// <summary>
        /// Unity gives AudioClip no public constructor. Clips there come from assets or
        /// AudioClip.Create.
        /// </summary>
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        [NonSerialized] double until = -1;
        public AudioClip clip;
        public bool isPlaying => World.time < until;
        public void Play()
        {
            if (clip == null) return;
            until = World.time + clip.length;
            World.onSound?.Invoke(clip.name);
        }
    }

    public sealed class Camera : Behaviour
    {
        /// <summary>
        /// A fixed 1280 by 720 screen, while Unity's camera uses the real screen or window size.
        /// </summary>
        internal const float Width = 1280, Height = 720;
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (var o in World.objects)
                    if (o.tag == "MainCamera" && o.Live && o.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        // Orthographic over a fixed screen: the screen's height spans twice orthographicSize.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / Height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Width / 2) * unit, c.y + (p.y - Height / 2) * unit, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / Height;
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / unit + Width / 2, (p.y - c.y) / unit + Height / 2, p.z - c.z);
        }
    }
}

namespace UnityEngine.UI
{
    public sealed class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = World.sceneName };
        // Carried out at the end of the frame; an unknown name logs an error there.
        public static void LoadScene(string sceneName) => World.pendingScene = sceneName;
    }
}
