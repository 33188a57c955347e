// Stand-in for Unity's rendering, audio, UI, scene, event and analytics modules: they keep state and print, nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class Material
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Renderer : Component
    {
        public Material material = new Material();

        internal override string State => Alpha(material.color.a);
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = new Color(1, 1, 1, 1);

        internal override string State => Alpha(color.a);
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;

        internal override string State => Alpha(alpha);
    }

    public class BoxCollider : Component
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;

        public void Play()
        {
            if (clip != null)
            {
                Console.WriteLine("play " + clip.name);
            }
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal Type type;

        public RequireComponent(Type requiredComponent) => type = requiredComponent;
    }

    public struct Keyframe
    {
        public float time, value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    public class AnimationCurve
    {
        private readonly Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) => this.keys = keys;

        /// <summary>
        /// Keys are joined by straight lines, unlike Unity, which interpolates along each key's
        /// tangents; times before the first key extrapolate the first segment instead of holding
        /// its value.
        /// </summary>
        public float Evaluate(float time)
        {
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
                }
            }
            return keys[keys.Length - 1].value;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color = new Color(1, 1, 1, 1);

        internal override string State => Alpha(color.a);
    }

    public class Image : Graphic
    {
        public float fillAmount = 1;

        internal override string State => "fill=" + fillAmount.ToString("0.##", CultureInfo.InvariantCulture) + " " + base.State;
    }

    public class Text : Graphic
    {
        public string text = "";

        internal override string State => "\"" + text + "\" " + base.State;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.loads.Enqueue(sceneName);
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) =>
            Console.WriteLine("analytics " + customEventName + " " + string.Join(" ", eventData.Select(p => p.Key + "=" + Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
    }
}
