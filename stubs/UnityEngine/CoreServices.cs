// Plain stand-in for Unity's Debug, Application and the Inspector attributes.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>Where log lines go; the host may turn them off.</summary>
        public static bool echo = true;

        /// <summary>
        /// Unity's console also records a log type and a stack trace; here each call is one line on
        /// standard output, with warnings and errors marked only by a text prefix.
        /// </summary>
        public static void Log(object message)
        {
            if (echo) Console.WriteLine(message);
        }

        public static void LogWarning(object message) => Log("Warning: " + message);

        public static void LogError(object message) => Log("Error: " + message);
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Path.GetTempPath(), "unity-persistent");

        /// <summary>Settable by the host: the folder the app keeps its files in.</summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set { dataPath = value; }
        }

        /// <summary>False here; a host may say otherwise.</summary>
        public static bool isMobilePlatform { get; set; }

        public static void Quit() => EngineHost.QuitRequested = true;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute
    {
        public SpaceAttribute() { }
        public SpaceAttribute(float height) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute() { }
        public TextAreaAttribute(int minLines, int maxLines) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class MultilineAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
        public int order;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}
