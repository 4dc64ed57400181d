/*
 * Pot removal prompt: close clears the pot's link, then recycles; remove calls RemovePot, then
 * recycles.
 */
using UnityEngine;

public class Effect_Remove : Effect_PotItem
{
    //取消按钮
    void Button_Close()
    {
        mPotItem.M_Effect_Remove = null;
        Recycle();
    }

    //移除该花瓶按钮
    void Button_Remove()
    {
        mPotItem.RemovePot();
        Recycle();
    }
}
