/*
 * Plays a collect clip by its ClipName name, stores the manager's length for it, and starts
 * DelayRecycle with that length.
 */
using UnityEngine;

public class Effect_Anim_Collect : Effect
{
    public tk2dSpriteAnimator mAnim;

    private float duration;
    public float Duration
    {
        get
        {
            return duration;
        }
    }

    //播放一个收获动作
    public void Play(ClipName clipName)
    {
        mAnim.Play(clipName.ToString());

        duration = WJManagers.Self.GetAnimDuration(clipName);
        StartCoroutine(DelayRecycle(duration));
    }
}
