// Stand-in for the ControlFreak2 input asset: only the key query that the game calls, read from the
// Unity engine stand-in's Input.
using UnityEngine;

namespace ControlFreak2
{
    public static class CF2Input
    {
        /// <summary>
        /// True in the frame in which the key went down.
        /// </summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return Input.GetKeyDown(key);
        }
    }
}
