/*
 * Plays one tk2d clip named after a ClipName value, records its length from WJManagers, and starts
 * DelayRecycle with that length.
 */
using UnityEngine;

public class Effect_Anim : Effect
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

    //播放一个普通动作
    public void Play(ClipName clipName)
    {
        mAnim.Play(clipName.ToString());

        duration = WJManagers.Self.GetAnimDuration(clipName);
        StartCoroutine(DelayRecycle(duration));
    }
}
