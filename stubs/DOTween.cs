// A small working replacement for the DOTween tween library, which cannot be had here: only the
// DOTween.To that src/ calls, a linear float tween driven by the engine stand-in's frame step through a
// MonoBehaviour on a hidden GameObject.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        /// <summary>
        /// From the next frame on, each frame hands setter a value moving from startValue to endValue,
        /// and exactly endValue once duration seconds of frame time have passed.
        /// </summary>
        public static void To(Action<float> setter, float startValue, float endValue, float duration)
        {
            TweenRunner runner = UnityEngine.Object.FindObjectOfType<TweenRunner>();
            if (runner == null)
            {
                runner = new GameObject("[DOTween]").AddComponent<TweenRunner>();
            }
            runner.Tweens.Add(new Tween { Setter = setter, fStart = startValue, fEnd = endValue, fDuration = duration });
        }
    }

    internal class Tween
    {
        public Action<float> Setter;
        public float fStart;
        public float fEnd;
        public float fDuration;
        public double dElapsed;
    }

    /// <summary>
    /// Moves every running tween on by one frame, and drops those that have reached their end.
    /// </summary>
    internal class TweenRunner : MonoBehaviour
    {
        public readonly List<Tween> Tweens = new List<Tween>();

        private void Update()
        {
            foreach (Tween tween in Tweens.ToArray())
            {
                tween.dElapsed += Time.deltaTime;
                if (tween.dElapsed >= tween.fDuration)
                {
                    tween.Setter(tween.fEnd);
                    Tweens.Remove(tween);
                }
                else
                {
                    tween.Setter(tween.fStart + (tween.fEnd - tween.fStart) * (float)(tween.dElapsed / tween.fDuration));
                }
            }
        }
    }
}
