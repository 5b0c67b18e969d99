// A stand-in for the engine: buttons, text, scene loading and ads, with nothing drawn or shown.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            event Action listeners;

            public void AddListener(Action call) => listeners += call;
            public void Invoke() => listeners?.Invoke();
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        static Action build;
        static bool pending;

        public static Scene GetActiveScene() => new Scene();

        /// <summary>
        /// The scene is destroyed and built again between two frames.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            pending = true;
        }

        /// <summary>
        /// The host registers the function that builds the scene; it is built at once, and again on
        /// each load.
        /// </summary>
        public static void Register(Action builder)
        {
            build = builder;
            LoadScene(0);
            LoadPending();
        }

        internal static void LoadPending()
        {
            if (pending)
            {
                pending = false;
                GameObject.DestroyAll();
                build();
            }
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public interface IUnityAdsListener
    {
        void OnUnityAdsDidStart(string placementId);
        void OnUnityAdsDidFinish(string placementId, ShowResult showResult);
    }

    public static class Advertisement
    {
        static readonly List<IUnityAdsListener> listeners = new List<IUnityAdsListener>();

        public static void AddListener(IUnityAdsListener listener) => listeners.Add(listener);

        public static void Initialize(string gameId)
        {
        }

        /// <summary>
        /// No ad plays here: the listeners hear at once that it started and finished.
        /// </summary>
        public static void Show()
        {
            Console.WriteLine("Advertisement shown");
            foreach (IUnityAdsListener listener in listeners.ToArray())
            {
                listener.OnUnityAdsDidStart("video");
                listener.OnUnityAdsDidFinish("video", ShowResult.Finished);
            }
        }
    }
}
