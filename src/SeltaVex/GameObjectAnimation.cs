using System;
using Holoville.HOTween;
using UnityEngine;

namespace SeltaVex
{
    // Small effects on an object: fading its renderer's colour in and out, and turning it as a stepped spinner.
    public static class GameObjectAnimation
    {
        public static void FadeIn(this GameObject go, float duration, float alpha, Action onComplete)
        {
            go.SetActive(true);
            Fade(go, duration, 0f, alpha, onComplete);
        }

        // Fades to clear, then destroys the object when asked to, then calls back.
        public static void FadeOut(this GameObject go, float duration, bool destroy, Action onComplete)
        {
            Material material = go.GetComponent<Renderer>().material;
            Fade(go, duration, material.color.a, 0f, () =>
            {
                if (destroy)
                    UnityEngine.Object.Destroy(go);
                if (onComplete != null)
                    onComplete();
            });
        }

        // Turns the object a 1/steps turn at a time, stepsPerSecond steps a second, until it is deactivated.
        public static void Round(this GameObject go, int steps, float stepsPerSecond, bool counterClockwise)
        {
            Spinner spinner = go.GetComponent<Spinner>() ?? go.AddComponent<Spinner>();
            spinner.angle = (counterClockwise ? 360f : -360f) / steps;
            spinner.interval = 1f / stepsPerSecond;
        }

        static void Fade(GameObject go, float duration, float from, float to, Action onComplete)
        {
            Material material = go.GetComponent<Renderer>().material;
            Color color = material.color;
            color.a = from;
            material.color = color;
            color.a = to;
            HOTween.To(material, duration, new TweenParms().Prop("color", color).OnComplete(() =>
            {
                if (onComplete != null)
                    onComplete();
            }));
        }

        class Spinner : MonoBehaviour
        {
            public float angle, interval;
            float elapsed;

            void Update()
            {
                for (elapsed += Time.deltaTime; elapsed >= interval; elapsed -= interval)
                    transform.Rotate(0f, 0f, angle);
            }
        }
    }
}
