// Stand-in for the Unity engine: the components and assets the scripts are given. Nothing is drawn and no
// sound is played; each keeps the values set on it, and an Animation plays a clip for the clip's length.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
        public float lineSpacing { get; set; } = 1f;
        public Font font { get; set; }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Font : Object { public Material material { get; set; } }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        // A shader property: nothing is drawn, so nothing reads it.
        public void SetFloat(string name, float value) { }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
    }

    public class Animation : Behaviour
    {
        readonly List<AnimationClip> clips = new List<AnimationClip>();
        AnimationClip playing;
        float end;

        public AnimationClip clip { get; set; }

        public void AddClip(AnimationClip clip, string newName)
        {
            clip.name = newName;
            clips.Add(clip);
        }

        public bool Play() => Start(clip);
        public bool Play(string animation) => Start(clip != null && clip.name == animation ? clip : clips.FirstOrDefault(c => c.name == animation));

        bool Start(AnimationClip next)
        {
            if (next == null) return false;
            playing = next;
            end = Host.time + next.length;
            return true;
        }

        public void Stop() => playing = null;
        public bool isPlaying => playing != null && Host.time < end;
        public bool IsPlaying(string name) => isPlaying && playing.name == name;
    }

    public class Animator : Behaviour { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { }
        public void Play() { }
        public void Stop() { }
    }

    public class Camera : Behaviour
    {
        public float aspect { get; set; }
        /// <summary>
        /// Any enabled camera on an active object counts here, while Unity's Camera.main also
        /// requires the MainCamera tag.
        /// </summary>
        public static Camera main => Host.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        /// <summary>
        /// Returns an empty Ray whatever the point, unlike Unity, which casts the ray from the
        /// camera through that screen point.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos) => new Ray();
    }
}
