/*
 * Drives one GameObject's tween components from inspector settings. mAnimActionType picks which of
 * WJTweenColor, WJTweenPosition, WJTweenScale and WJTweenPositionEx to start, and method is copied
 * into each started tween by enum name. The four Play overloads share one shape: make the object
 * active, configure and start the chosen tweens, then hand off to an AfterAnimItem on the same
 * object if there is one. They differ in where the length comes from, whether a direction flag
 * reaches the tweens, and which AfterAnimItem method is called. Hide just deactivates the object.
 */
using UnityEngine;

//tweener动画控件
public class AnimItem : MonoBehaviour
{
    /// <summary>
    /// Selects the branch in every Play overload. A value that matches none of the six branches
    /// starts no tween, but an AfterAnimItem on the object is still triggered.
    /// </summary>
    public AnimActionType mAnimActionType;                              //动作类型
    /// <summary>
    /// Converted into each tween's own Method enum through its name string, so every member name
    /// here must also exist in WJTweenColor.Method, WJTweener.Method and WJTweenerEx.Method; the
    /// numeric values play no part in that conversion.
    /// </summary>
    public Method method = Method.Linear;                               //动画效果
    /// <summary>
    /// The Range attribute only bounds the inspector slider to 0–10; values assigned from code are
    /// not clamped.
    /// </summary>
    [Range (0,10.0f)]
    public float waitTime;                                              //动画之前的等待时间
    /// <summary>
    /// Length handed to the tweens and to AfterAnimItem by Play() and Play(bool); the two overloads
    /// that take a float ignore this field and leave it unchanged.
    /// </summary>
    [Range (0,10.0f)]
    public float duration = 1;                                          //动画时长
    
    //开始动画
    public void Play()
    {
        // Only activeSelf is checked, so an object under an inactive parent is switched on here
        // yet stays hidden in the hierarchy.
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        //播放渐变动画
        if (mAnimActionType == AnimActionType.Alpha)
        {
            // The object must carry a WJTweenColor for this branch; GetComponent finds nothing
            // otherwise and the calls below fail.
            WJTweenColor wjTweenColor = gameObject.GetComponent<WJTweenColor>();
            // Example: method SpeedDown becomes the string "SpeedDown", which Enum.Parse turns
            // into WJTweenColor.Method.SpeedDown; a name with no match in the target enum makes
            // Enum.Parse throw ArgumentException.
            wjTweenColor.method = (WJTweenColor.Method)System.Enum.Parse(typeof(WJTweenColor.Method), method.ToString());
            wjTweenColor.Play(duration);
        }
        else if (mAnimActionType == AnimActionType.Position)
        {
            // Position and scale tweens take the shared WJTweener.Method type, unlike the color
            // tween, which has its own Method enum.
            WJTweenPosition wjTweenPosition = gameObject.GetComponent<WJTweenPosition>();
            wjTweenPosition.method = (WJTweener.Method)System.Enum.Parse(typeof(WJTweener.Method), method.ToString());
            wjTweenPosition.Play(duration);
        }
        else if (mAnimActionType == AnimActionType.Scale)
        {
            // Same pattern as Position, using a WJTweenScale that must be on this object.
            WJTweenScale wjTweenScale = gameObject.GetComponent<WJTweenScale>();
            wjTweenScale.method = (WJTweener.Method)System.Enum.Parse(typeof(WJTweener.Method), method.ToString());
            wjTweenScale.Play(duration);
        }
        else if (mAnimActionType == AnimActionType.ScaleAndPos)
        {
            // Scale and position are both started within this one call with the same easing and
            // length; the second is not made to wait for the first.
            WJTweenScale wjTweenScale = gameObject.GetComponent<WJTweenScale>();
            wjTweenScale.method = (WJTweener.Method)System.Enum.Parse(typeof(WJTweener.Method), method.ToString());
            wjTweenScale.Play(duration);

            // Needs both WJTweenScale and WJTweenPosition on the object for ScaleAndPos.
            WJTweenPosition wjTweenPosition = gameObject.GetComponent<WJTweenPosition>();
            wjTweenPosition.method = (WJTweener.Method)System.Enum.Parse(typeof(WJTweener.Method), method.ToString());
            wjTweenPosition.Play(duration);
        }
        else if (mAnimActionType == AnimActionType.PositionEx)
        {
            // Only method_Front is set here; any other fields of WJTweenPositionEx keep whatever
            // values they already hold.
            WJTweenPositionEx wjTweenPositionEx = gameObject.GetComponent<WJTweenPositionEx>();
            wjTweenPositionEx.method_Front = (WJTweenerEx.Method)System.Enum.Parse(typeof(WJTweenerEx.Method), method.ToString());
            wjTweenPositionEx.Play(duration);
        }
        else if (mAnimActionType == AnimActionType.ColorAndPosEx)
        {
            // ColorAndPosEx pairs the color tween with WJTweenPositionEx, so both components must
            // be present on this object.
            WJTweenColor wjTweenColor = gameObject.GetComponent<WJTweenColor>();
            wjTweenColor.method = (WJTweenColor.Method)System.Enum.Parse(typeof(WJTweenColor.Method), method.ToString());
            wjTweenColor.Play(duration);

            WJTweenPositionEx wjTweenPositionEx = gameObject.GetComponent<WJTweenPositionEx>();
            wjTweenPositionEx.method_Front = (WJTweenerEx.Method)System.Enum.Parse(typeof(WJTweenerEx.Method), method.ToString());
            wjTweenPositionEx.Play(duration);
        }

        //判断该动画之后是否跟着一个AfterAnimItem动画
        AfterAnimItem mAfterAnimItem = gameObject.GetComponent<AfterAnimItem>();
        // The AfterAnimItem is optional and is started right after the tweens, with the same
        // duration field value.
        if (mAfterAnimItem != null)
        {
            mAfterAnimItem.Play(duration);
        }
    }

    //指定方向,开始动画
    public void Play(bool isForward)
    {
        // Same flow as Play(), except each tween also receives the caller's isForward flag.
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        //播放渐变动画
        if (mAnimActionType == AnimActionType.Alpha)
        {
            WJTweenColor wjTweenColor = gameObject.GetComponent<WJTweenColor>();
            wjTweenColor.method = (WJTweenColor.Method)System.Enum.Parse(typeof(WJTweenColor.Method), method.ToString());
            // Easing and length are set exactly as in Play(); only the direction argument is new.
            wjTweenColor.Play(duration, isForward);
        }
        else if (mAnimActionType == AnimActionType.Position)
        {
            WJTweenPosition wjTweenPosition = gameObject.GetComponent<WJTweenPosition>();
            wjTweenPosition.method = (WJTweener.Method)System.Enum.Parse(typeof(WJTweener.Method), method.ToString());
            wjTweenPosition.Play(duration, isForward);
        }
        else if (mAnimActionType == AnimActionType.Scale)
        {
            WJTweenScale wjTweenScale = gameObject.GetComponent<WJTweenScale>();
            wjTweenScale.method = (WJTweener.Method)System.Enum.Parse(typeof(WJTweener.Method), method.ToString());
            wjTweenScale.Play(duration, isForward);
        }
        else if (mAnimActionType == AnimActionType.ScaleAndPos)
        {
            WJTweenScale wjTweenScale = gameObject.GetComponent<WJTweenScale>();
            wjTweenScale.method = (WJTweener.Method)System.Enum.Parse(typeof(WJTweener.Method), method.ToString());
            wjTweenScale.Play(duration, isForward);

            WJTweenPosition wjTweenPosition = gameObject.GetComponent<WJTweenPosition>();
            wjTweenPosition.method = (WJTweener.Method)System.Enum.Parse(typeof(WJTweener.Method), method.ToString());
            wjTweenPosition.Play(duration, isForward);
        }
        else if (mAnimActionType == AnimActionType.PositionEx)
        {
            WJTweenPositionEx wjTweenPositionEx = gameObject.GetComponent<WJTweenPositionEx>();
            wjTweenPositionEx.method_Front = (WJTweenerEx.Method)System.Enum.Parse(typeof(WJTweenerEx.Method), method.ToString());
            wjTweenPositionEx.Play(duration, isForward);
        }
        else if (mAnimActionType == AnimActionType.ColorAndPosEx)
        {
            WJTweenColor wjTweenColor = gameObject.GetComponent<WJTweenColor>();
            wjTweenColor.method = (WJTweenColor.Method)System.Enum.Parse(typeof(WJTweenColor.Method), method.ToString());
            wjTweenColor.Play(duration, isForward);

            WJTweenPositionEx wjTweenPositionEx = gameObject.GetComponent<WJTweenPositionEx>();
            wjTweenPositionEx.method_Front = (WJTweenerEx.Method)System.Enum.Parse(typeof(WJTweenerEx.Method), method.ToString());
            wjTweenPositionEx.Play(duration, isForward);
        }

        //判断该动画之后是否跟着一个AfterAnimItem动画
        AfterAnimItem mAfterAnimItem = gameObject.GetComponent<AfterAnimItem>();
        if (mAfterAnimItem != null)
        {
            // The follow-up gets only the duration; isForward does not reach it, so it receives
            // the same call whichever direction was requested.
            mAfterAnimItem.Play(duration);
        }
    }

    //开始动画--自定义duration
    public void Play(float tempDuration)
    {
        // Same as Play(), but tempDuration replaces the duration field for this call only.
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        //播放渐变动画
        if (mAnimActionType == AnimActionType.Alpha)
        {
            WJTweenColor wjTweenColor = gameObject.GetComponent<WJTweenColor>();
            wjTweenColor.method = (WJTweenColor.Method)System.Enum.Parse(typeof(WJTweenColor.Method), method.ToString());
            // Each tween in this overload runs for tempDuration; the easing still comes from the
            // method field.
            wjTweenColor.Play(tempDuration);
        }
        else if (mAnimActionType == AnimActionType.Position)
        {
            WJTweenPosition wjTweenPosition = gameObject.GetComponent<WJTweenPosition>();
            wjTweenPosition.method = (WJTweener.Method)System.Enum.Parse(typeof(WJTweener.Method), method.ToString());
            wjTweenPosition.Play(tempDuration);
        }
        else if (mAnimActionType == AnimActionType.Scale)
        {
            WJTweenScale wjTweenScale = gameObject.GetComponent<WJTweenScale>();
            wjTweenScale.method = (WJTweener.Method)System.Enum.Parse(typeof(WJTweener.Method), method.ToString());
            wjTweenScale.Play(tempDuration);
        }
        else if (mAnimActionType == AnimActionType.ScaleAndPos)
        {
            WJTweenScale wjTweenScale = gameObject.GetComponent<WJTweenScale>();
            wjTweenScale.method = (WJTweener.Method)System.Enum.Parse(typeof(WJTweener.Method), method.ToString());
            wjTweenScale.Play(tempDuration);

            WJTweenPosition wjTweenPosition = gameObject.GetComponent<WJTweenPosition>();
            wjTweenPosition.method = (WJTweener.Method)System.Enum.Parse(typeof(WJTweener.Method), method.ToString());
            wjTweenPosition.Play(tempDuration);
        }
        else if (mAnimActionType == AnimActionType.PositionEx)
        {
            WJTweenPositionEx wjTweenPositionEx = gameObject.GetComponent<WJTweenPositionEx>();
            wjTweenPositionEx.method_Front = (WJTweenerEx.Method)System.Enum.Parse(typeof(WJTweenerEx.Method), method.ToString());
            wjTweenPositionEx.Play(tempDuration);
        }
        else if (mAnimActionType == AnimActionType.ColorAndPosEx)
        {
            WJTweenColor wjTweenColor = gameObject.GetComponent<WJTweenColor>();
            wjTweenColor.method = (WJTweenColor.Method)System.Enum.Parse(typeof(WJTweenColor.Method), method.ToString());
            wjTweenColor.Play(tempDuration);

            WJTweenPositionEx wjTweenPositionEx = gameObject.GetComponent<WJTweenPositionEx>();
            wjTweenPositionEx.method_Front = (WJTweenerEx.Method)System.Enum.Parse(typeof(WJTweenerEx.Method), method.ToString());
            wjTweenPositionEx.Play(tempDuration);
        }

        //判断该动画之后是否跟着一个AfterAnimItem动画
        AfterAnimItem mAfterAnimItem = gameObject.GetComponent<AfterAnimItem>();
        if (mAfterAnimItem != null)
        {
            // Here the follow-up is started through SpeedUpPlay with tempDuration, not through
            // Play as in the two overloads that use the duration field.
            mAfterAnimItem.SpeedUpPlay(tempDuration);
        }
    }

    //开始动画--自定义duration,指定方向
    public void Play(float tempDuration, bool isForward)
    {
        // Combines both variations: tempDuration sets the length and isForward sets the direction
        // for every started tween.
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        //播放渐变动画
        if (mAnimActionType == AnimActionType.Alpha)
        {
            WJTweenColor wjTweenColor = gameObject.GetComponent<WJTweenColor>();
            wjTweenColor.method = (WJTweenColor.Method)System.Enum.Parse(typeof(WJTweenColor.Method), method.ToString());
            wjTweenColor.Play(tempDuration, isForward);
        }
        else if (mAnimActionType == AnimActionType.Position)
        {
            WJTweenPosition wjTweenPosition = gameObject.GetComponent<WJTweenPosition>();
            wjTweenPosition.method = (WJTweener.Method)System.Enum.Parse(typeof(WJTweener.Method), method.ToString());
            wjTweenPosition.Play(tempDuration, isForward);
        }
        else if (mAnimActionType == AnimActionType.Scale)
        {
            WJTweenScale wjTweenScale = gameObject.GetComponent<WJTweenScale>();
            wjTweenScale.method = (WJTweener.Method)System.Enum.Parse(typeof(WJTweener.Method), method.ToString());
            wjTweenScale.Play(tempDuration, isForward);
        }
        else if (mAnimActionType == AnimActionType.ScaleAndPos)
        {
            WJTweenScale wjTweenScale = gameObject.GetComponent<WJTweenScale>();
            wjTweenScale.method = (WJTweener.Method)System.Enum.Parse(typeof(WJTweener.Method), method.ToString());
            wjTweenScale.Play(tempDuration, isForward);

            WJTweenPosition wjTweenPosition = gameObject.GetComponent<WJTweenPosition>();
            wjTweenPosition.method = (WJTweener.Method)System.Enum.Parse(typeof(WJTweener.Method), method.ToString());
            wjTweenPosition.Play(tempDuration, isForward);
        }
        else if (mAnimActionType == AnimActionType.PositionEx)
        {
            WJTweenPositionEx wjTweenPositionEx = gameObject.GetComponent<WJTweenPositionEx>();
            wjTweenPositionEx.method_Front = (WJTweenerEx.Method)System.Enum.Parse(typeof(WJTweenerEx.Method), method.ToString());
            wjTweenPositionEx.Play(tempDuration, isForward);
        }
        else if (mAnimActionType == AnimActionType.ColorAndPosEx)
        {
            WJTweenColor wjTweenColor = gameObject.GetComponent<WJTweenColor>();
            wjTweenColor.method = (WJTweenColor.Method)System.Enum.Parse(typeof(WJTweenColor.Method), method.ToString());
            wjTweenColor.Play(tempDuration, isForward);

            WJTweenPositionEx wjTweenPositionEx = gameObject.GetComponent<WJTweenPositionEx>();
            wjTweenPositionEx.method_Front = (WJTweenerEx.Method)System.Enum.Parse(typeof(WJTweenerEx.Method), method.ToString());
            wjTweenPositionEx.Play(tempDuration, isForward);
        }

        //判断该动画之后是否跟着一个AfterAnimItem动画
        AfterAnimItem mAfterAnimItem = gameObject.GetComponent<AfterAnimItem>();
        if (mAfterAnimItem != null)
        {
            // As in Play(float), the follow-up goes through SpeedUpPlay and receives no direction.
            mAfterAnimItem.SpeedUpPlay(tempDuration);
        }
    }

    //隐藏该物体
    public void Hide()
    {
        // Only deactivates the object; tweens and any AfterAnimItem are not stopped here, and the
        // next Play call reactivates it.
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }

    //动画效果类型
    public enum Method : byte
    {
        /// <summary>
        /// Unity serializes enum fields by number, so renumbering these changes what existing
        /// inspector settings mean, while Play converts by name.
        /// </summary>
        Linear = 0,
        SpeedUp = 1,
        SpeedDown = 2,
    }
}
