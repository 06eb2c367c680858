//Replacement for DOTween: a tween is a MonoBehaviour on its own GameObject, run by the host's frames.
using System;

namespace DG.Tweening;

public class DOTween : MonoBehaviour {
    private Func<bool> step;

    public static void To(Action<float> setter, float start, float end, float duration) {
        float startTime = Time.time;
        new GameObject().AddComponent<DOTween>().step = () => {
            float t = Mathf.Clamp01((Time.time - startTime) / duration);
            setter(Mathf.Lerp(start, end, t));
            return t < 1;
        };
    }

    void Update() => gameObject.SetActive(step());
}
