// Stand-in of Unity's built-in components that the scripts use: state only, no rendering or sound.
using System.Collections.Generic;

namespace UnityEngine {
    // Orthographic.
    public class Camera : Component {
        public float orthographicSize = 5;

        public Vector3 ViewportToWorldPoint(Vector3 position) {
            float halfHeight = orthographicSize, halfWidth = halfHeight * Screen.width / Screen.height;
            return transform.position + new Vector3((position.x - 0.5f) * 2 * halfWidth, (position.y - 0.5f) * 2 * halfHeight, position.z);
        }
    }

    public class Canvas : Component { }

    public class Animator : Component {
        // Made at first use, so that copies of a prefab do not share it.
        Dictionary<string, object> parameters;

        Dictionary<string, object> Parameters => parameters ??= new();

        public void SetTrigger(string name) => Parameters[name] = true;

        public void SetBool(string name, bool value) => Parameters[name] = value;

        public void SetFloat(string name, float value) => Parameters[name] = value;

        public bool GetBool(string name) => Parameters.TryGetValue(name, out object value) && (bool)value;

        public float GetFloat(string name) => Parameters.TryGetValue(name, out object value) ? (float)value : 0;
    }

    // Prints the name of its object where a sound would play.
    public class AudioSource : Component {
        public bool isPlaying;

        public void Play() {
            isPlaying = true;
            System.Console.WriteLine("sound: " + gameObject.name);
        }
    }

    // Alive for its lifetime after its object first wakes.
    public class ParticleSystem : Component {
        public float lifetime = 1;
        float wokeAt;

        void Awake() => wokeAt = Time.time;

        public bool IsAlive() => Time.time - wokeAt < lifetime;
    }
}

namespace UnityEngine.UI {
    public class Text : Component {
        public string text;
    }

    public class Image : Component { }
}
