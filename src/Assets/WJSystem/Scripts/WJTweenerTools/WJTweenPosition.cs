/*
 * Moves the transform's local position along a straight line between the inherited from and to,
 * weighted by the inherited eased tempFactor, and snaps it to from on init.
 */
using UnityEngine;

[AddComponentMenu("WJ_Script/Tween/WJTweenPosition")]
public class WJTweenPosition : WJTweener 
{
    private Vector3 tempPos;

    protected override void MyUpdate()
    {
        tempPos = (1 - tempFactor) * from + tempFactor * to;
        transform.localPosition = tempPos;
    }

    protected override void MyInit()
    {
        transform.localPosition = from;
    }
}
