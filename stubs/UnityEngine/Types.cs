// Stand-in for Unity's small engine types that the scripts use: values, art, Animator, Debug,
// Application, Random, the yield instructions, SceneManager and UI.Image. Art is blank; what would
// show on screen or leave the program is printed or remembered instead. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity => new Quaternion { w = 1 };
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    /// <summary>Blank placeholder art.</summary>
    public class Sprite : Object
    {
    }

    /// <summary>Remembers each trigger set, in order, for the host to read.</summary>
    public class Animator : Component
    {
        public readonly List<string> triggers = new List<string>();

        public void SetTrigger(string name) => triggers.Add(name);
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            if (message is Exception exception) LogException(exception);
            else Console.WriteLine(message ?? "Null");
        }

        public static void LogException(Exception exception) => Console.WriteLine(exception.GetType().Name + ": " + exception.Message);
    }

    public static class Application
    {
        /// <summary>Raised by Quit; the host ends when it hears it.</summary>
        public static event Action quitting;

        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

        public static void Quit()
        {
            Console.WriteLine("Quit");
            quitting?.Invoke();
        }
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        /// <summary>The top is left out.</summary>
        public static int Range(int minInclusive, int maxExclusive) => source.Next(minInclusive, maxExclusive);

        /// <summary>Both ends can come out.</summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * source.Next(1000001) / 1000000f;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>Game time is the only clock here, so this waits as WaitForSeconds does.</summary>
    public class WaitForSecondsRealtime : WaitForSeconds
    {
        public WaitForSecondsRealtime(float time) : base(time)
        {
        }
    }

    public class WaitUntil
    {
        public readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>There are no scene files: a load is said and remembered, and the objects stay.</summary>
    public static class SceneManager
    {
        public static int loadedScene = -1;

        public static void LoadScene(int sceneBuildIndex)
        {
            loadedScene = sceneBuildIndex;
            Console.WriteLine("LoadScene " + sceneBuildIndex);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }
}
