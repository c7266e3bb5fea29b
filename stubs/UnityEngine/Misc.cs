// Stand-in for the rest of UnityEngine that the game calls: Time, Debug, Application (the save folder comes from the
// CASTLE_SAVE_DIR setting), Screen, Input (driven by the start's `drag`), Resources, JsonUtility, ScriptableObject and
// the coroutine yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = Engine.StepSeconds;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        LinuxPlayer = 13
    }

    public static class Application
    {
        /// <summary>The save folder: the CASTLE_SAVE_DIR setting, else a folder "save" under the working directory.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("CASTLE_SAVE_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Directory.GetCurrentDirectory(), "save");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 in this stub, unlike Unity, which reports the real screen or
        /// window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    /// <summary>The mouse, as the start moves it (Simulate); Down and Up hold for the one frame they happen in.</summary>
    public static class Input
    {
        static bool held, wasHeld, nextHeld;
        static Vector3 nextPosition;

        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// Only button 0 is tracked in this stub; any other button always reads false, unlike
        /// Unity.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && held && !wasHeld;
        public static bool GetMouseButtonUp(int button) => button == 0 && !held && wasHeld;

        /// <summary>The mouse state for the next frame (not Unity API: the start's `drag` uses it).</summary>
        public static void Simulate(Vector3 position, bool pressed)
        {
            nextPosition = position;
            nextHeld = pressed;
        }

        internal static void NextFrame()
        {
            wasHeld = held;
            held = nextHeld;
            mousePosition = nextPosition;
        }

        internal static void Reset()
        {
            held = wasHeld = nextHeld = false;
            mousePosition = nextPosition = Vector3.zero;
        }
    }

    public static class Resources
    {
        /// <summary>Missing art: a blank placeholder named after the asset.</summary>
        public static T Load<T>(string path) where T : Object
        {
            var asset = (T)Activator.CreateInstance(typeof(T), true);
            asset.name = path.Split('/').Last();
            return asset;
        }

        /// <summary>A font built into the engine: the same placeholder.</summary>
        public static T GetBuiltinResource<T>(string path) where T : Object => Load<T>(path);
    }

    public static class JsonUtility
    {
        /// <summary>The public (and [SerializeField]) fields of the object as JSON.</summary>
        public static string ToJson(object obj)
        {
            var sb = new StringBuilder("{");
            bool first = true;
            foreach (FieldInfo f in obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true) || f.IsDefined(typeof(NonSerializedAttribute)))
                    continue;
                if (!first)
                    sb.Append(',');
                first = false;
                sb.Append(System.Text.Json.JsonSerializer.Serialize(f.Name)).Append(':');
                object v = f.GetValue(obj);
                sb.Append(v is bool b ? (b ? "true" : "false") : v is IFormattable num && !(v is Enum)
                    ? num.ToString(null, System.Globalization.CultureInfo.InvariantCulture)
                    : System.Text.Json.JsonSerializer.Serialize(v?.ToString() ?? string.Empty));
            }
            return sb.Append('}').ToString();
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>Makes the object without running a constructor, as Unity does.</summary>
        public static T CreateInstance<T>() where T : ScriptableObject => (T)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(T));
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal int waitFrame;
        internal object waitFor;
        internal float resumeTime;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
    }
}

namespace UnityEngine.Rendering
{
    public class SortingGroup : UnityEngine.Behaviour
    {
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
    }
}
