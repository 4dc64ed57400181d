/*
 * Runs WJTweenPositionEx for the manager's shared shoot length and starts DelayRecycle 0.05 s
 * after it. MiddleDuration scales that length by midPos: for example, midPos 0.5 with length 2
 * gives 1.
 */
using UnityEngine;

//花瓶生出金币的动画
public class Effect_Anim_Shoot : Effect
{
    public WJTweenPositionEx mWJTweenPositionEx;               //动画效果

    //中间弹出在空中的时长
    public float MiddleDuration
    {
        get
        {
            return mWJTweenPositionEx.midPos * WJManagers.Self.duration_Anim_Shoot;
        }
    }

    //动画播放
    public void Play()
    {
        mWJTweenPositionEx.Play(WJManagers.Self.duration_Anim_Shoot);
        StartCoroutine(DelayRecycle(WJManagers.Self.duration_Anim_Shoot + 0.05f));
    }
}
