/*
 * Keeps the PotItem passed to Init so subclasses can reach it after setup.
 */
using UnityEngine;

public class Effect_PotItem : Effect
{
    protected PotItem mPotItem;

    public override void Init(PotItem mPotItem, Transform parentTrans, Vector3 pos)
    {
        this.mPotItem = mPotItem;
        base.Init(mPotItem, parentTrans, pos);
    }
}
