// Stand-in for the Unity engine's packages that the game's scripts name: scene loading, the input
// system, TextMeshPro, the starter assets' inputs and Burst.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// For the host: builds the objects of each scene, by name.
        /// </summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pending;

        /// <summary>
        /// At the end of the frame, removes every object of the scene and builds the named one.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }
    }
}

namespace UnityEngine.InputSystem.Interactions
{
    internal class Namespace
    {
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text;
    }
}

namespace StarterAssets
{
    public class StarterAssetsInputs : UnityEngine.MonoBehaviour
    {
    }
}

namespace Unity.Burst
{
    public class BurstCompileAttribute : Attribute
    {
    }
}
