/*
 * Shows a cash label such as "+5 Cash" rising by height from the effect's current position, then
 * schedules DelayRecycle just after the shared duration ends.
 */
using UnityEngine;

//花瓶消失的提示
public class Effect_Note_0 : Effect
{
    public TweenPosition mTweenPosition;
    public UIPlayTween mToggle;
    public UILabel label;
    public float height = 100;

    //播放动画
    public void Play(string sign,int count)
    {
        mTweenPosition.from = transform.localPosition;
        mTweenPosition.to = new Vector3(mTweenPosition.from.x, mTweenPosition.from.y + height, mTweenPosition.from.z);
        mTweenPosition.duration = WJManagers.Self.duration_Effect_Note_0;

        mToggle.Play(true);

        // Sign "-" with count 3 gives "-3 Cash".
        label.text = sign + count.ToString() + " Cash";

        // The extra 0.05 s lets the tween finish first.
        StartCoroutine(DelayRecycle(WJManagers.Self.duration_Effect_Note_0 + 0.05f));
    }
}
