using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityScene = UnityEngine.SceneManagement.Scene;
using UnitySceneComp = TapjoyUnity.Internal.UnityCompat.SceneCompat;

namespace TapjoyUnity.Internal
{
    /// <summary>
    /// <para>Installs the Android API bindings and connects Unity's scene events and helpers to the Tapjoy library.</para>
    /// </summary>
    public sealed class TapjoyUnityInit : MonoBehaviour
    {
        /// <summary>
        /// Flag for whether we've initialized our connection to Unity.
        /// </summary>
        private static bool initialized = false;

        /// <summary>
        /// Performs the one-time setup the first time any instance wakes up.
        /// </summary>
        void Awake()
        {
            // The static flag makes later instances, such as ones from reloaded scenes, skip setup
            // so handlers are not added twice.
            if (initialized == false)
            {
                initialized = true;

                // Init our API bindings now for the platform we're compiling against.
                ApiBindingAndroid.Install();

                // Hook into Unity's scene events -- these are different from our GameObjects and scripting lifecycle.
                // See: http://docs.unity3d.com/ScriptReference/SceneManagement.SceneManager.html
                SceneManager.activeSceneChanged += (oldScene, newScene) => UnityDependency.OnActiveSceneChanged(Wrap(oldScene), Wrap(newScene));
                // The load mode is passed as its integer value so the library needs no reference
                // to Unity's enum.
                SceneManager.sceneLoaded += (scene, mode) => UnityDependency.OnSceneLoaded(Wrap(scene), (int)mode);
                SceneManager.sceneUnloaded += scene => UnityDependency.OnSceneUnloaded(Wrap(scene));

                // To avoid referencing Unity scripts in our library code and to obtain platform independence, we set up some delegates.
                UnityDependency.sceneCount = () => SceneManager.sceneCount;
                // These delegates wrap every scene before handing it over, so library code only
                // ever sees SceneCompat values.
                UnityDependency.GetActiveScene = () => Wrap(SceneManager.GetActiveScene());
                UnityDependency.GetSceneAt = (index) => Wrap(SceneManager.GetSceneAt(index));
                // The method group is assigned directly, so serialization uses Unity's JsonUtility
                // rules.
                UnityDependency.ToJson = JsonUtility.ToJson ;
            }
        }

        /// <summary>
        /// <para>Wrap the Unity-dependent Scene struct and stash it into our SceneCompat data class.
        /// By doing so, we make it possible to reference the struct's underlying data without needing to assume the build
        /// target environment (e.g. we still reference Unity's scenes outside of the Unity environment).</para>
        /// </summary>
        private static UnitySceneComp Wrap(UnityScene scene)
        {
            // Validity, build index, name and path are copied at wrap time, so a later change to
            // the scene is not reflected in the wrapper.
            return new UnitySceneComp(scene, scene.IsValid(), scene.buildIndex, scene.name, scene.path);
        }
    }
}
