/*
 * Two-phase swap animation. Play sends the left and right icons from their start positions to
 * their end positions over half the given duration. DelayBack then returns both icons to their
 * start positions with the two sprite names exchanged, and recycles after the second half.
 */
using UnityEngine;
using System.Collections;

//玩家向NPC买花成功的提示动画
public class Effect_UI_Deal_Success : Effect
{
    public UISprite icon_Left;
    public UISprite icon_Right;
    public WJTweenPosition mWJTweenPosition_Left;
    public WJTweenPosition mWJTweenPosition_Right;

    public Vector3 from_Left;
    public Vector3 to_Left;
    public Vector3 from_Right;
    public Vector3 to_Right;

    float moveDuration;

    public void Play(float duration, WeedType mWeedType)
    {
        // Example: duration 2 gives 1 s out and 1 s back, with Recycle reached at about 2 s.
        moveDuration = duration * 0.5f;

        //go
        mWJTweenPosition_Left.transform.localPosition = from_Left;
        // Snapping to from_Left first makes a reused object start there rather than where the last
        // run ended.
        mWJTweenPosition_Left.method = WJTweener.Method.SpeedDown;
        mWJTweenPosition_Left.Play(from_Left, to_Left, moveDuration);

        //back
        mWJTweenPosition_Right.transform.localPosition = from_Right;
        mWJTweenPosition_Right.method = WJTweener.Method.SpeedDown;
        mWJTweenPosition_Right.Play(from_Right, to_Right, moveDuration);

        //icon
        icon_Left.spriteName = "wupin";
        icon_Left.MakePixelPerfect();

        icon_Right.spriteName = "qian";
        icon_Right.MakePixelPerfect();

        StartCoroutine(DelayBack(mWeedType));
    }

    IEnumerator DelayBack(WeedType mWeedType)
    {
        yield return new WaitForSeconds(moveDuration);

        //back
        mWJTweenPosition_Left.method = WJTweener.Method.SpeedUp;
        // The return leg starts from the icon's current position rather than from to_Left.
        mWJTweenPosition_Left.Play(mWJTweenPosition_Left.transform.localPosition, from_Left, moveDuration);

        //icon
        icon_Left.spriteName = "qian";
        icon_Left.MakePixelPerfect();

        //back
        mWJTweenPosition_Right.method = WJTweener.Method.SpeedUp;
        mWJTweenPosition_Right.Play(mWJTweenPosition_Right.transform.localPosition, from_Right, moveDuration);

        //icon
        icon_Right.spriteName = "wupin";
        icon_Right.MakePixelPerfect();

        //end
        yield return new WaitForSeconds(moveDuration);
        Recycle();
    }
}
