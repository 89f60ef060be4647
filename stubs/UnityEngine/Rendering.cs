// Stand-in for Unity's Camera, AudioListener, Animator, sprites, particles and audio, written
// from how src/ calls them. Nothing is drawn or heard: each keeps its state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.LiveObjects())
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }
        // The screen is the world seen from straight above: a screen point (x, y) is the world
        // column (x, z), and its ray comes down onto whatever stands highest there.
        public Ray ScreenPointToRay(Vector3 p) => new Ray(new Vector3(p.x, 10000f, p.y), Vector3.down);
        public Vector3 WorldToScreenPoint(Vector3 w) => new Vector3(w.x, w.z, 0f);
        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(p.x, transform.position.y, p.y);
        public Vector3 WorldToViewportPoint(Vector3 w) => new Vector3(w.x / Screen.width + 0.5f, w.z / Screen.height + 0.5f, 0f);
    }

    public class AudioListener : Behaviour { }

    public class RuntimeAnimatorController : Object { }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
        public float length;
        // No controller, so no named state: the damage labels are always free.
        public bool IsName(string name) => false;
    }

    // Keeps bool/int/float/trigger parameters; the current state's normalizedTime runs from 0 to
    // 1 over a nominal clip length after each parameter change.
    public class Animator : Behaviour
    {
        public const float ClipLength = 0.5f;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        float changedAt;
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;

        void Changed(string name, object value)
        {
            parameters.TryGetValue(name, out object old);
            if (!Equals(old, value)) changedAt = Time.time;
            parameters[name] = value;
        }
        public void SetBool(string name, bool value) => Changed(name, value);
        public void SetInteger(string name, int value) => Changed(name, value);
        public void SetFloat(string name, float value) => Changed(name, value);
        public void SetTrigger(string name) { parameters[name] = true; changedAt = Time.time; }
        public void ResetTrigger(string name) => parameters.Remove(name);
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && v is bool b && b;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) && v is int i ? i : 0;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0f;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) =>
            new AnimatorStateInfo { normalizedTime = (Time.time - changedAt) / ClipLength, length = ClipLength };
    }

    public class Sprite : Object { }
    public class Material : Object { }
    public class Texture : Object { }
    public class Font : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    // isPlaying from Play until Stop, or until the clip's length has passed when not looping.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float vol = 1f;
        public float volume { get => vol; set => vol = Mathf.Clamp01(value); }
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake;
        bool playing;
        float startedAt;

        public bool isPlaying => playing && (loop || clip == null || Time.unscaledTime - startedAt < clip.length);
        public float time => isPlaying ? Time.unscaledTime - startedAt : 0f;
        public void Play() { playing = true; pausedAt = -1f; startedAt = Time.unscaledTime; }
        public void Stop() => playing = false;
        public float spatialBlend;
        public float panStereo;
        float pausedAt = -1f;
        public void Pause() { if (playing) { pausedAt = Time.unscaledTime - startedAt; playing = false; } }
        public void UnPause() { if (pausedAt >= 0f) { playing = true; startedAt = Time.unscaledTime - pausedAt; pausedAt = -1f; } }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
    }
}
