// A plain stand-in for the Unity engine, not Unity: input set by the host, a log on standard output,
// audio that plays nothing, blank sprites and a light that only holds its values, with only the
// members the game's scripts and the host's part call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { W, A, S, D, LeftArrow, RightArrow }

    public static class Input
    {
        /// <summary>Host's part: the keys held, the Fire1 press of this frame and the mouse.</summary>
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static bool fire1Pressed;
        public static Vector3 mousePosition { get; set; }

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetButtonDown(string buttonName) => buttonName == "Fire1" && fire1Pressed;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Plays nothing: it keeps the clips it was given, for the host's part to read.</summary>
    public class AudioSource : Component
    {
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip, float volumeScale) => played.Add(clip);
    }

    /// <summary>A blank placeholder with a name.</summary>
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public enum LightType { Spot }

    public class Light : Component
    {
        public LightType type;
        public float spotAngle;
    }
}
