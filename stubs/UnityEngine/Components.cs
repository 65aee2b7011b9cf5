/*
 * Stand-in for the Unity engine's built-in components. Physics, sound and pictures are not
 * simulated: these classes hold the values the game's scripts give them (torques, volumes,
 * textures), keep the play state of sounds, particles and animations, and nothing more.
 */
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public class Shader : Object { }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public Vector2 mainTextureScale = new Vector2(1, 1);

        public Material(Shader shader) { this.shader = shader; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] materials = new Material[] { new Material(null) };

        /// <summary>
        /// Unlike Unity, where reading material gives this renderer its own copy of the material,
        /// this stub hands back the shared first element itself, so changes to it reach every
        /// renderer that holds the same Material.
        /// </summary>
        public Material material { get { return materials[0]; } set { materials[0] = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 1f;
        public float nearClipPlane = 0.3f;

        /// <summary>The enabled cameras of active objects.</summary>
        public static Camera[] allCameras
        {
            get
            {
                List<Camera> cameras = new List<Camera>();
                foreach (GameObject go in EngineHost.SceneObjects(false))
                {
                    foreach (Camera c in go.GetComponents<Camera>())
                    {
                        if (c.enabled) cameras.Add(c);
                    }
                }
                return cameras.ToArray();
            }
        }

        /// <summary>Screen pixels to world units across orthographicSize half-heights.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            float halfHeight = Screen.height / 2f;
            // This always maps as an orthographic camera, whatever orthographic holds. Unity uses
            // the camera's projection, so for a perspective camera Unity and this stub give
            // different points.
            Vector3 offset = new Vector3((screen.x - Screen.width / 2f) / halfHeight * orthographicSize, (screen.y - halfHeight) / halfHeight * orthographicSize, screen.z);
            return transform.position + transform.rotation * offset;
        }
    }

    public class PhysicMaterial : Object { }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public PhysicMaterial material;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center = Vector3.zero;
    }

    public class WheelCollider : Collider
    {
        public float motorTorque;
        public float brakeTorque;
        public float steerAngle;
        public float rpm;
        public float radius = 0.5f;
        public float suspensionDistance = 0.1f;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public Vector3 centerOfMass;
        public bool useGravity = true;
        public bool useConeFriction;
    }

    public struct ContactPoint
    {
        public Collider thisCollider;
        public Collider otherCollider;
    }

    public class Collision
    {
        public ContactPoint[] contacts = new ContactPoint[0];
        public Vector3 relativeVelocity;
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        /// <summary>No colliders are simulated, so a ray hits nothing.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public float pitch = 1f;
        public AudioClip clip;
        public bool loop;
        public float time;
        public bool isPlaying;
        /// <summary>Every clip played, in order, for the host to read.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void Play()
        {
            isPlaying = true;
            played.Add(clip);
        }

        /// <summary>One-shots started since the last Stop, which cuts them off with the clip.</summary>
        public int oneShotsSounding;

        public void PlayOneShot(AudioClip oneShot)
        {
            played.Add(oneShot);
            oneShotsSounding++;
        }

        public void Stop()
        {
            isPlaying = false;
            oneShotsSounding = 0;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    /// <summary>Alive from Play (or its creation) for duration seconds of game time.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1f;
        public bool enableEmission = true;
        public int emitted;
        float startTime = Time.time;

        public void Play() { startTime = Time.time; }

        public void Emit(int count) { emitted += count; }

        /// <summary>
        /// withChildren is ignored, and no particles are tracked. This stub reports alive purely by
        /// game time since Play or creation. Unity also looks at whether the system is emitting and
        /// still has live particles.
        /// </summary>
        public bool IsAlive(bool withChildren) { return Time.time < startTime + duration; }
    }

    public enum PlayMode { StopSameLayer, StopAll }

    public class AnimationState
    {
        public float speed = 1f;
        public float time;
        public float length = 1f;
    }

    /// <summary>Plays named states for their length at their speed, forward or back.</summary>
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public string playing;
        float playStartTime;
        float playStartState;

        public AnimationState this[string name]
        {
            get
            {
                // An unknown name quietly gets a fresh state with default speed and length here.
                // Unity returns null for a state the Animation does not have.
                if (!states.ContainsKey(name)) states.Add(name, new AnimationState());
                return states[name];
            }
        }

        public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }

        public bool Play(string name, PlayMode mode)
        {
            // mode is ignored, and only one name plays at a time. Unity's StopSameLayer and
            // StopAll decide which other playing states stop.
            playing = name;
            playStartTime = Time.time;
            playStartState = this[name].time;
            return true;
        }

        public bool isPlaying
        {
            get
            {
                if (playing == null) return false;
                AnimationState state = this[playing];
                float t = playStartState + (Time.time - playStartTime) * state.speed;
                return state.speed >= 0 ? t < state.length : t > 0;
            }
        }
    }

    public class GUIText : Behaviour
    {
        public string text = string.Empty;
    }
}
