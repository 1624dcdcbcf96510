/*
 * A stand-in for the engine and Cinemachine, not either itself: UI components, events, the event
 * system that clicks buttons under the pointer, scenes by name, and Cinemachine's two members.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
        public int fontSize = 14;
        public Color color = Color.white;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Material material;
        public float fillAmount = 1;
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call)
        {
            calls += call;
        }

        public void Invoke()
        {
            calls?.Invoke();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;

        public PointerEventData(EventSystem eventSystem)
        {
        }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    // The pointer rests on the object that Engine.Point set, or on none.
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;

        void Awake()
        {
            current = this;
        }

        // The pointed object and its parents, or nothing when it is hidden or a group blocks rays.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            var hits = new List<RaycastResult>();
            for (Transform node = Engine.pointer ? Engine.pointer.transform : null; node != null; node = node.parent)
            {
                CanvasGroup group = node.GetComponent<CanvasGroup>();
                if (!node.gameObject.activeInHierarchy || (group && !group.blocksRaycasts))
                {
                    return;
                }
                hits.Add(new RaycastResult { gameObject = node.gameObject });
            }
            raycastResults.AddRange(hits);
        }

        void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                var hits = new List<RaycastResult>();
                RaycastAll(new PointerEventData(this), hits);
                Button button = hits.Select(hit => hit.gameObject.GetComponent<Button>()).FirstOrDefault(b => b);
                if (button && button.interactable)
                {
                    button.onClick.Invoke();
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    // There are no scene files: loading a scene only changes the active scene's name.
    public static class SceneManager
    {
        static Scene active = new Scene { name = "" };

        public static void LoadScene(string sceneName)
        {
            active.name = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return active;
        }
    }
}

namespace Cinemachine
{
    using UnityEngine;

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public T GetCinemachineComponent<T>() where T : MonoBehaviour
        {
            return GetComponent<T>();
        }
    }

    public class CinemachineTransposer : MonoBehaviour
    {
        public float m_YDamping;
    }
}
