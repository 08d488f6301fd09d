// Stand-in for the Unity engine: the parts the game's objects carry. They keep their values and
// nothing more: no drawing, no sound output, no physics but the triggers the frame loop checks.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Coroutine { }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Color color = Color.white;

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            foreach (KeyValuePair<string, Vector2> pair in source.offsets) offsets[pair.Key] = pair.Value;
        }

        public Vector2 GetTextureOffset(string name)
        {
            Vector2 offset;
            offsets.TryGetValue(name, out offset);
            return offset;
        }

        public void SetTextureOffset(string name, Vector2 value)
        {
            offsets[name] = value;
        }
    }

    public class Renderer : Component
    {
        Material shared;
        bool owned;

        // Each renderer gets its own copy on first use, so changing it leaves other users alone.
        public Material material
        {
            get
            {
                if (!owned)
                {
                    shared = shared == null ? new Material() : new Material(shared);
                    owned = true;
                }
                return shared;
            }
            set
            {
                shared = value;
                owned = false;
            }
        }

        internal override void CopyFrom(Component source, Func<object, object> map)
        {
            shared = ((Renderer)source).shared;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        internal override void CopyFrom(Component source, Func<object, object> map)
        {
            base.CopyFrom(source, map);
            sprite = ((SpriteRenderer)source).sprite;
            color = ((SpriteRenderer)source).color;
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, int> ints = new Dictionary<string, int>();
        List<(int state, float delay, string message)> events = new List<(int, float, string)>();
        int generation;

        public void SetInteger(string name, int value)
        {
            int old;
            ints.TryGetValue(name, out old);
            ints[name] = value;
            // Only a change of AnimState restarts this stub's timed events; Unity's SetInteger
            // just sets the parameter.
            if (name == "AnimState" && old != value) Restart();
        }

        public int GetInteger(string name)
        {
            int value;
            ints.TryGetValue(name, out value);
            return value;
        }

        // Stand-in for a clip's animation event: when AnimState becomes state (or the object
        // wakes in it), message goes to this object's behaviours after delay seconds, unless
        // AnimState changed meanwhile.
        public void AddEvent(int state, float delay, string message)
        {
            events.Add((state, delay, message));
        }

        internal void Restart()
        {
            generation++;
            if (!gameObject.activeInHierarchy) return;
            int mark = generation;
            int state = GetInteger("AnimState");
            foreach ((int state, float delay, string message) e in events)
            {
                if (e.state != state) continue;
                Engine.After(this, e.delay, false, () =>
                {
                    if (generation == mark && gameObject.activeInHierarchy) Engine.Send(gameObject, e.message, null);
                });
            }
        }

        internal override void CopyFrom(Component source, Func<object, object> map)
        {
            Animator a = (Animator)source;
            ints = new Dictionary<string, int>(a.ints);
            events = a.events;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float level = 1;

        public float volume { get { return level; } set { level = Mathf.Clamp01(value); } }

        public bool isPlaying { get; private set; }

        public void Play()
        {
            // Nothing actually plays, so isPlaying stays true until Stop is called; in Unity it
            // turns false when the clip ends. With no clip it stays false, as in Unity.
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        internal override void CopyFrom(Component source, Func<object, object> map)
        {
            clip = ((AudioSource)source).clip;
            level = ((AudioSource)source).level;
        }
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5;
    }

    public class CanvasGroup : Behaviour
    {
        float value = 1;

        public float alpha { get { return value; } set { this.value = Mathf.Clamp01(value); } }

        internal override void CopyFrom(Component source, Func<object, object> map)
        {
            value = ((CanvasGroup)source).value;
        }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override void CopyFrom(Component source, Func<object, object> map)
        {
            size = ((BoxCollider2D)source).size;
        }
    }
}
