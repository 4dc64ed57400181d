/*
 * Scales the transform's local scale between the inherited from and to, weighted by the inherited
 * eased tempFactor, and sets it to from on init.
 */
using UnityEngine;

[AddComponentMenu("WJ_Script/Tween/WJTweenScale")]
public class WJTweenScale : WJTweener
{
    private Vector3 tempScale;

    protected override void MyUpdate()
    {
        tempScale = (1 - tempFactor) * from + tempFactor * to;
        transform.localScale = tempScale;
    }

    protected override void MyInit()
    {
        transform.localScale = from;
    }
}
