/*
 * Plays a tweener after a delay. Play waits the AnimItem's animation time, then tweens for
 * duration; SpeedUpPlay uses the shortened time for both the wait and the tween. Each call first
 * stops any pending PlayAsync, so only the latest request plays.
 */
using UnityEngine;
using System.Collections;

//跟在AnimItem之后的tweener动画控件(与AnimItem放在同一物体上)
public class AfterAnimItem : MonoBehaviour
{
    public WJTweener mWJTweener;                                        //动画(WJTweenPosition或WJTweenScale)
    public WJTweener.Method method = WJTweener.Method.Linear;            //动画效果
    [Range (0,10.0f)]
    public float duration = 1;                                          //动画时长

    private float waitDuration;
    private float playDuration;

    //AnimItem的动画播放animDuration之后开始
    public void Play(float animDuration)
    {
        waitDuration = animDuration;
        playDuration = duration;

        // Stopping by name works only on coroutines that were started by name, as the next line
        // starts this one.
        StopCoroutine("PlayAsync");
        StartCoroutine("PlayAsync");
    }

    //加速播放,等待和动画都用加速的时长
    public void SpeedUpPlay(float speedUpDuration)
    {
        waitDuration = speedUpDuration;
        playDuration = speedUpDuration;

        StopCoroutine("PlayAsync");
        StartCoroutine("PlayAsync");
    }

    private IEnumerator PlayAsync()
    {
        yield return new WaitForSeconds(waitDuration);

        mWJTweener.method = method;
        mWJTweener.Play(playDuration);
    }
}
