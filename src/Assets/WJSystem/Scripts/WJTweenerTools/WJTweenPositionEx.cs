/*
 * Moves the transform's local position along a straight line between the inherited tempFrom and
 * tempTo, weighted by tempFactor, and snaps it to tempFrom on init.
 */
using UnityEngine;

[AddComponentMenu("WJ_Script/Tween/WJTweenPositionEx")]
public class WJTweenPositionEx : WJTweenerEx 
{
    private Vector3 tempPos;

    protected override void MyUpdate()
    {
        tempPos = (1 - tempFactor) * tempFrom + tempFactor * tempTo;
        transform.localPosition = tempPos;
    }

    protected override void MyInit() 
    {
        transform.localPosition = tempFrom;
    }
}
