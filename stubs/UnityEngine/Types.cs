// Stand-in for the Unity engine: the log, values, assets and the components that hold no logic of
// their own (an animator that remembers the state it was told to play, a particle system that
// counts what it emitted, an audio source with no device).
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);

        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>From min to max, max excluded.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public record struct Vector2(float x, float y);

    public record struct Vector3(float x, float y, float z);

    public record struct Quaternion(Vector3 eulerAngles)
    {
        public static Quaternion Euler(float x, float y, float z) => new Quaternion(new Vector3(x, y, z));
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color white => new Color(1f, 1f, 1f, 1f);

        public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1f);
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;

        public string text { get; }
    }

    public static class Resources
    {
        /// <summary>A data file from the Resources folder beside the program, named without its extension.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset(File.ReadAllText(file)) as T;
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>The state it was last told to play.</summary>
        public string state { get; private set; }

        public void Play(string stateName) => state = stateName;
    }

    public class ParticleSystem : Component
    {
        /// <summary>How many particles it has emitted.</summary>
        public int emitted { get; private set; }

        public void Emit(int count) => emitted += count;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>There is no sound device: the clip is not heard.</summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }
}
