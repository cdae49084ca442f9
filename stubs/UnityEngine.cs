// Stand-in for the Unity engine (UnityEngine.dll), which can't be had here. It is not the engine: it
// holds only the members that the scripts, the start and the tests call, runs no frame loop and
// renders nothing. GameObject.SendMessage is how the engine's calls, NGUI's events and the host
// app's UnitySendMessage reach the scripts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Quaternion = System.Numerics.Quaternion;
using Vec3 = System.Numerics.Vector3;

namespace UnityEngine {
    public class Object {
        public string name;
        private bool destroyed;
        internal bool kept;

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) {
            return ReferenceEquals(a, b) || (a is null ? b.destroyed : b is null && a.destroyed);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj) {
            GameObject go = (GameObject)obj;
            go.SendMessage("OnDestroy");
            go.destroyed = true;
            GameObject.scene.Remove(go);
        }

        public static void DontDestroyOnLoad(Object obj) { obj.kept = true; }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour { }

    public class GameObject : Object {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        private readonly List<Component> components = new List<Component>();
        public readonly Transform transform = new Transform();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name) {
            this.name = name;
            scene.Add(this);
        }

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) { return scene.FirstOrDefault(go => go.name == name); }

        /// <summary>
        /// Calls the method, public or private, on each component that has it; an exception it
        /// throws is logged, as the engine does.
        /// </summary>
        public void SendMessage(string methodName, object value = null) {
            foreach (Component component in components.ToArray()) {
                MethodInfo method = component.GetType().GetMethod(methodName,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                try {
                    method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
                } catch (TargetInvocationException e) {
                    Debug.LogError(e.InnerException);
                }
            }
        }
    }

    public class Transform {
        public Vector3 position;
        private Quaternion rotation = Quaternion.Identity;

        public Vector3 up { get { return new Vector3(Vec3.Transform(Vec3.UnitY, rotation)); } }
        public Vector3 right { get { return new Vector3(Vec3.Transform(Vec3.UnitX, rotation)); } }

        public void RotateAround(Vector3 point, Vector3 axis, float angle) {
            Quaternion turn = Quaternion.CreateFromAxisAngle(Vec3.Normalize(axis.vec), angle * MathF.PI / 180);
            position = new Vector3(point.vec + Vec3.Transform(position.vec - point.vec, turn));
            rotation = Quaternion.Concatenate(rotation, turn);
        }
    }

    public struct Vector2 {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        internal Vector3(Vec3 v) : this(v.X, v.Y, v.Z) { }
        internal Vec3 vec { get { return new Vec3(x, y, z); } }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.vec * d); }
        public override string ToString() { return $"({x:F2}, {y:F2}, {z:F2})"; }
    }

    public static class Time {
        /// <summary>No frame loop runs here, so every frame is one fixed step.</summary>
        public static float unscaledDeltaTime { get { return 0.02f; } }
        public static float timeScale = 1;
    }

    public static class Debug {
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public static class Application {
        /// <summary>A writable folder beside the program, made on first use.</summary>
        public static string persistentDataPath {
            get { return Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "persistentData")).FullName; }
        }
    }

    public class TextAsset : Object {
        public string text { get; internal set; }
    }

    public static class Resources {
        /// <summary>Reads Resources/&lt;path&gt;.&lt;any extension&gt; beside the program; null when there is none.</summary>
        public static T Load<T>(string path) where T : TextAsset, new() {
            DirectoryInfo dir = new DirectoryInfo(Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path)));
            FileInfo file = dir.Exists ? dir.GetFiles(Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new T { text = File.ReadAllText(file.FullName) };
        }
    }

    public class Animator : Behaviour {
        /// <summary>Where Play last set the current state, so the swing's position can be read.</summary>
        public float normalizedTime { get; private set; }

        public void Play(int stateNameHash, int layer, float normalizedTime) { this.normalizedTime = normalizedTime; }
    }
}

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager {
        private static Scene active;

        public static Scene GetActiveScene() { return active; }

        /// <summary>Destroys every GameObject not kept by DontDestroyOnLoad; no scene is loaded into it.</summary>
        public static void LoadScene(int sceneBuildIndex) {
            foreach (GameObject go in GameObject.scene.Where(go => !go.kept).ToArray())
                Object.Destroy(go);
            active = new Scene { buildIndex = sceneBuildIndex };
        }
    }
}

namespace UnityEngine.Events {
    public delegate void UnityAction();

    public class UnityEvent {
        private UnityAction calls;
        public void AddListener(UnityAction call) { calls += call; }
        public void Invoke() { calls?.Invoke(); }
    }
}

namespace UnityEngine.UI {
    public class Button : MonoBehaviour {
        public Events.UnityEvent onClick { get; } = new Events.UnityEvent();

        /// <summary>A click on the button, as the engine's event system delivers it.</summary>
        private void OnPointerClick() { onClick.Invoke(); }
    }
}

namespace UnityEngine.EventSystems {
    /// <summary>Empty: CameraRotate only names the namespace.</summary>
    public class EventSystem { }
}
