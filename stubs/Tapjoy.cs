// Stand-in for the Tapjoy plug-in's internals: there is no Tapjoy library here. UnityDependency keeps
// what TapjoyUnityInit hands it and prints one line when a scene loads or becomes active.
using System;

namespace TapjoyUnity.Internal
{
    public static class ApiBindingAndroid
    {
        public static void Install() => Console.WriteLine("Tapjoy: API bindings installed");
    }

    public static class UnityCompat
    {
        public sealed class SceneCompat
        {
            public readonly object scene;
            public readonly bool isValid;
            public readonly int buildIndex;
            public readonly string name;
            public readonly string path;

            public SceneCompat(object scene, bool isValid, int buildIndex, string name, string path)
            {
                this.scene = scene; this.isValid = isValid; this.buildIndex = buildIndex; this.name = name; this.path = path;
            }
        }
    }

    public static class UnityDependency
    {
        public static Func<int> sceneCount;
        public static Func<UnityCompat.SceneCompat> GetActiveScene;
        public static Func<int, UnityCompat.SceneCompat> GetSceneAt;
        public static Func<object, string> ToJson;

        public static void OnActiveSceneChanged(UnityCompat.SceneCompat oldScene, UnityCompat.SceneCompat newScene)
            => Console.WriteLine("Tapjoy: active scene " + newScene.name + " (" + newScene.buildIndex + ")");

        public static void OnSceneLoaded(UnityCompat.SceneCompat scene, int mode)
            => Console.WriteLine("Tapjoy: scene loaded " + scene.name + " (mode " + mode + ")");

        public static void OnSceneUnloaded(UnityCompat.SceneCompat scene) { }
    }
}

namespace TapjoyUnity
{
    public class TapjoyRuntimeCallbacks
    {
        public virtual string GetFyberUserId() => "";
    }
}
