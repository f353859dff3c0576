// Stand-in for the Unity engine: 2D physics, camera, renderers, audio, particles and the animator; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine {
    public class Collider2D : Behaviour {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D {
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(BoxCollider2D other) {
            Vector3 a = transform.position, b = other.transform.position;
            return Mathf.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Mathf.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
        }
    }

    public class Rigidbody2D : Component {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public class Collision2D {
        public GameObject gameObject;
    }

    // Axis-aligned boxes: bodies fall and rest on static colliders; overlaps send one message each.
    static class Physics2D {
        static HashSet<KeyValuePair<BoxCollider2D, BoxCollider2D>> touching = new HashSet<KeyValuePair<BoxCollider2D, BoxCollider2D>>();

        internal static void Step() {
            var bodies = Host.Objects.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null).ToArray();
            var bottoms = new Dictionary<Rigidbody2D, float>();
            foreach (Rigidbody2D body in bodies) {
                BoxCollider2D box = body.GetComponent<BoxCollider2D>();
                bottoms[body] = box == null ? float.NaN : body.transform.position.y - box.size.y / 2;
                body.velocity.y -= 9.81f * body.gravityScale * Time.fixedDeltaTime;
                body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
            }
            var colliders = Host.Objects.SelectMany(o => o.components).OfType<BoxCollider2D>().Where(c => c.enabled).ToArray();
            var now = new HashSet<KeyValuePair<BoxCollider2D, BoxCollider2D>>();
            var entered = new List<KeyValuePair<BoxCollider2D, BoxCollider2D>>();
            for (int i = 0; i < colliders.Length; i++) {
                for (int j = i + 1; j < colliders.Length; j++) {
                    var pair = new KeyValuePair<BoxCollider2D, BoxCollider2D>(colliders[i], colliders[j]);
                    if (colliders[i].Overlaps(colliders[j])) {
                        now.Add(pair);
                        now.Add(new KeyValuePair<BoxCollider2D, BoxCollider2D>(colliders[j], colliders[i]));
                        if (!touching.Contains(pair)) {
                            entered.Add(pair);
                        }
                    }
                }
            }
            touching = now;
            foreach (Rigidbody2D body in bodies) {
                BoxCollider2D box = body.GetComponent<BoxCollider2D>();
                foreach (BoxCollider2D ground in colliders.Where(c => !c.isTrigger && c.rigidbody2D == null && box != null && !box.isTrigger && c.Overlaps(box))) {
                    float top = ground.transform.position.y + ground.size.y / 2;
                    if (body.velocity.y <= 0 && bottoms[body] >= top - 0.01f) {
                        Vector3 p = body.transform.position;
                        p.y = top + box.size.y / 2;
                        body.transform.position = p;
                        body.velocity.y = 0;
                    }
                }
            }
            foreach (var pair in entered) {
                if (pair.Key.isTrigger || pair.Value.isTrigger) {
                    pair.Key.gameObject.SendMessage("OnTriggerEnter2D", pair.Value);
                    pair.Value.gameObject.SendMessage("OnTriggerEnter2D", pair.Key);
                } else {
                    pair.Key.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = pair.Value.gameObject });
                    pair.Value.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = pair.Key.gameObject });
                }
            }
        }
    }

    public class Camera : Behaviour {
        public float orthographicSize = 5;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main {
            get { return Host.Objects.Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }

        public float pixelWidth {
            get { return Screen.width * rect.width; }
        }

        public float pixelHeight {
            get { return Screen.height * rect.height; }
        }

        // Half the width and height of the view, in world units.
        internal Vector2 extents {
            get { return new Vector2(orthographicSize * pixelWidth / pixelHeight, orthographicSize); }
        }

        public Vector3 WorldToScreenPoint(Vector3 p) {
            Vector3 c = transform.position;
            return new Vector3(Screen.width * rect.x + (p.x - c.x + extents.x) / (2 * extents.x) * pixelWidth,
                Screen.height * rect.y + (p.y - c.y + extents.y) / (2 * extents.y) * pixelHeight, p.z - c.z);
        }
    }

    public class Texture2D : Object {
        public int width, height;

        public Texture2D(int width, int height) {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object {
        public Texture2D texture;

        public Bounds bounds {
            get { return new Bounds { size = new Vector3(texture.width / 100f, texture.height / 100f, 0) }; }
        }
    }

    public class Material : Object {
        Dictionary<string, float> values = new Dictionary<string, float>();

        public void SetFloat(string property, float value) {
            values[property] = value;
        }
    }

    public class Renderer : Behaviour {
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class TrailRenderer : Renderer { }

    public class SpriteRenderer : Renderer {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        Material instance;

        public Material material {
            get { return instance ?? (instance = new Material()); }
        }

        // Enabled, active, and the sprite's bounds overlap the main camera's view.
        public bool isVisible {
            get {
                Camera cam = Camera.main;
                if (!enabled || !gameObject.activeInHierarchy || sprite == null || cam == null) {
                    return false;
                }
                Vector3 p = transform.position, c = cam.transform.position, size = sprite.bounds.size;
                return Mathf.Abs(p.x - c.x) < cam.extents.x + size.x / 2 && Mathf.Abs(p.y - c.y) < cam.extents.y + size.y / 2;
            }
        }
    }

    public static class Gizmos {
        public static Color color;

        public static void DrawCube(Vector3 center, Vector3 size) { }

        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    public class AudioClip : Object {
        public float length;
    }

    public static class AudioListener {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public float volume = 1;
        float end = -1;

        public bool isPlaying {
            get { return Time.time < end; }
        }

        public void Play() {
            end = Time.time + clip.length;
            Console.WriteLine("[audio] " + clip.name + " volume " + (volume * AudioListener.volume).ToString(CultureInfo.InvariantCulture));
        }
    }

    // Particles are born at emissionRate a second and each lives startLifetime seconds.
    public class ParticleSystem : Behaviour {
        public float duration = 1;
        public float startLifetime = 1;
        public float emissionRate = 10;
        List<float> deaths = new List<float>();
        float due;

        public int particleCount {
            get { return deaths.Count; }
        }

        void Update() {
            deaths.RemoveAll(d => d <= Time.time);
            for (due += emissionRate * Time.deltaTime; due >= 1; due--) {
                deaths.Add(Time.time + startLifetime);
            }
        }
    }

    // Plays one clip of clipLength seconds, then sends clipEvent to its object, as an animation event does.
    public class Animator : Behaviour {
        public float clipLength;
        public string clipEvent;
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        float end;

        public void SetBool(string name, bool value) {
            bools[name] = value;
        }

        void Start() {
            end = Time.time + clipLength;
        }

        void Update() {
            if (clipEvent != null && Time.time >= end) {
                gameObject.SendMessage(clipEvent);
                clipEvent = null;
            }
        }
    }
}
