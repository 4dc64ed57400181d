/*
 * Scales the transform's local scale between the inherited tempFrom and tempTo, weighted by
 * tempFactor, and sets it to tempFrom on init.
 */
using UnityEngine;

[AddComponentMenu("WJ_Script/Tween/WJTweenScaleEx")]
public class WJTweenScaleEx : WJTweenerEx
{
    private Vector3 tempScale;

    protected override void MyUpdate()
    {
        tempScale = (1 - tempFactor) * tempFrom + tempFactor * tempTo;
        transform.localScale = tempScale;
    }

    protected override void MyInit()
    {
        transform.localScale = tempFrom;
    }
}
