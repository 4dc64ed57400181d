/*
 * Shows a purchase hint for one shop mode and opens that shop when tapped. It may belong to a pot
 * or to the manager, and on tap it clears whichever reference holds it before recycling.
 */
using UnityEngine;

//空花瓶引导购买的提示
public class Effect_Seed_Buy : Effect_PotItem
{
    public UILabel label;

    public string des_Water;                                //购买水的描述
    public string des_Seed;                                 //购买种子的描述
    public string des_Pot;                                  //购买花瓶的描述
    public string des_Ferts;
    public string des_Vinly;

    ShopMode mShopMode;                                     //商店类型

    public void SetInfo(ShopMode mShopMode)
    {
        this.mShopMode = mShopMode;

        // A ShopMode not listed below leaves the label text as it was, while mShopMode is still
        // stored for Button_Show.
        switch (mShopMode)
        {
            case ShopMode.Watering:
                label.text = des_Water;
                break;
            case ShopMode.Seed:
                label.text = des_Seed;
                break;
            case ShopMode.Pot:
                label.text = des_Pot;
                break;
            case ShopMode.Ferts:
                label.text = des_Ferts;
                break;
            case ShopMode.Vinly:
                label.text = des_Vinly;
                break;
        }
    }

    //点击显示购买面板
    void Button_Show()
    {
        Managers.Self.Button_Shop(mShopMode);

        // A null mPotItem marks the manager-owned instance, so the reference in Managers.Self is
        // cleared instead of the pot's.
        if (mPotItem != null)
        {
            mPotItem.M_Effect_Seed_Buy = null;
        }
        else
        {
            Managers.Self.tempEffect_Seed_Buy = null;
        }

        Recycle();
    }
}
