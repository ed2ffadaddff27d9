// Stand-in for the Unity engine: values, sound, animation and UI types, with only the members that
// the game's scripts call. Nothing is drawn or heard; each keeps the state that the scripts read.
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

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        }

        /// <summary>
        /// Moves at most maxDistanceDelta towards target, never past it.
        /// </summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta || distance == 0)
            {
                return target;
            }
            float k = maxDistanceDelta / distance;
            return new Vector3(current.x + (target.x - current.x) * k, current.y + (target.y - current.y) * k, current.z + (target.z - current.z) * k);
        }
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

    public class Texture2D : Object
    {
    }

    public class Canvas : Component
    {
    }

    public class Collider : Component
    {
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    /// <summary>
    /// A played clip lasts its length in real time; a looping one until Stop.
    /// </summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float spatialBlend;
        public bool playOnAwake = true;
        public bool loop;
        float end = -1;

        public bool isPlaying => Time.realtimeSinceStartup < end;

        public void Play()
        {
            end = clip == null ? -1 : loop ? float.PositiveInfinity : Time.realtimeSinceStartup + clip.length;
        }

        public void Stop()
        {
            end = -1;
        }
    }

    public enum WrapMode
    {
        Loop = 2
    }

    public class AnimationState
    {
        public WrapMode wrapMode;
        public float normalizedTime;
    }

    /// <summary>
    /// Plays one clip at a time, by name; a state is kept for each clip name asked for.
    /// </summary>
    public class Animation : Component
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState state))
                {
                    states[name] = state = new AnimationState();
                }
                return state;
            }
        }

        public void Play(string animation)
        {
            playing = animation;
        }

        public bool IsPlaying(string name)
        {
            return playing == name;
        }

        internal override Component Copy()
        {
            var copy = (Animation)base.Copy();
            copy.states = new Dictionary<string, AnimationState>();
            return copy;
        }
    }

    public class AddComponentMenuAttribute : Attribute
    {
        public AddComponentMenuAttribute(string menuName)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

// Nothing in the game calls into it; GameKodlar only names the namespace.
namespace UnityEngine.SceneManagement
{
}
