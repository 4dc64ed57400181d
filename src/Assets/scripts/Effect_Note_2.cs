/*
 * Floats a text label upward by height from the current local position with SpeedDown easing, then
 * starts DelayRecycle 0.05 s after the tween's length.
 */
using UnityEngine;

public class Effect_Note_2 : Effect
{
    public WJTweenPosition mWJTweenPosition;
    public UILabel label;
    public float height = 200;

    //播放
    public void Play(string text)
    {
        mWJTweenPosition.method = WJTweener.Method.SpeedDown;
        mWJTweenPosition.Play(transform.localPosition, new Vector3(transform.localPosition.x, transform.localPosition.y + height, transform.localPosition.z), WJManagers.Self.duration_Effect_Note_1);

        label.text = text;

        StartCoroutine(DelayRecycle(WJManagers.Self.duration_Effect_Note_1 + 0.05f));
    }

    //播放--自定义持续时间
    public void Play(string text, float duration)
    {
        // Same as Play(string), but the caller's duration replaces duration_Effect_Note_1 for both
        // the tween and the recycle delay.
        mWJTweenPosition.method = WJTweener.Method.SpeedDown;
        mWJTweenPosition.Play(transform.localPosition, new Vector3(transform.localPosition.x, transform.localPosition.y + height, transform.localPosition.z), duration);

        label.text = text;

        StartCoroutine(DelayRecycle(duration + 0.05f));
    }
}
