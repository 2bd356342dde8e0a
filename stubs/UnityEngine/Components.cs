// Stand-in for the engine's built-in components (UnityEngine, UnityEngine.UI): there is no renderer,
// audio or physics, so each keeps the state that the game sets and the host reads.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    /// <summary>There are no clips: it records which clip was last played.</summary>
    public class Animation : Behaviour
    {
        public string playing;
        /// <summary>
        /// Play returns true even for a name with no clip, where Unity's Animation.Play returns
        /// false when it cannot play the clip.
        /// </summary>
        public bool Play(string animation) { playing = animation; return true; }
        public void CrossFade(string animation) => playing = animation;
        public void Stop(string name) { if (playing == name) playing = null; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        public string lastOneShot;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => lastOneShot = clip?.name;
    }

    public class Rigidbody : Component { public bool isKinematic; }
    public class Collider : Component { }
    public class Collision { public GameObject gameObject; }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        /// <summary>
        /// The rect and pivot are ignored and the sprite keeps the whole texture, where Unity's
        /// Sprite.Create cuts it from that rect around that pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1;
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
    }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public Image image => GetComponent<Image>();

        /// <summary>The player taps the button: its listeners run if it is shown.</summary>
        public bool Tap()
        {
            if (!gameObject.activeInHierarchy) return false;
            onClick.listeners.ForEach(listener => listener());
            return true;
        }

        public class ButtonClickedEvent
        {
            internal List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);
        }
    }
}
