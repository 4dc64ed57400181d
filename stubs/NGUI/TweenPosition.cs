// Stand-in for NGUI's TweenPosition and UIPlayTween: a played tween moves its transform from `from` to `to` over `duration`.
using UnityEngine;

public class TweenPosition : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float duration = 1f;

    private float factor;
    private bool isForward = true;
    private bool isPlaying;

    public void Play(bool forward)
    {
        isForward = forward;
        factor = forward ? 0f : 1f;
        isPlaying = true;
        transform.localPosition = from + (to - from) * factor;
    }

    private void Update()
    {
        if (!isPlaying)
        {
            return;
        }
        factor = Mathf.Clamp01(factor + (isForward ? 1f : -1f) * Time.deltaTime / (duration > 0f ? duration : 0.0001f));
        transform.localPosition = from + (to - from) * factor;
        isPlaying = isForward ? factor < 1f : factor > 0f;
    }
}

public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;

    // plays the target's tweens (its own object's when no target is set)
    public void Play(bool forward)
    {
        GameObject target = tweenTarget != null ? tweenTarget : gameObject;
        TweenPosition tween = target.GetComponent<TweenPosition>();
        if (tween != null)
        {
            tween.Play(forward);
        }
    }
}
