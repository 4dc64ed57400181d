/*
 * Lists the seeds the manager reports for this pot's type, one Effect_Seed_Info each, in a
 * two-column grid centered on the panel. It then sizes the background sprite and places top and
 * bottom at the first-row height and its mirror. Use plants the chosen seed only when the manager
 * accepts it, and always closes the panel; BeforeRecycle recycles the entries.
 */
using UnityEngine;
using System.Collections.Generic;

//使用种子面板
public class Effect_Seed_Select : Effect_PotItem
{
    public int mSpriteWidth = 100;                          //整个面板的宽,保持不变
    public int mSpriteHeight = 100;                         //整个面板的高,保持不变
    public float spaceX = 100;
    public float spaceY = 100;

    public Transform top;
    public Transform bottom;
    public UISprite mSprite;

    Effect_Seed_Info tempEffect_Seed_Info;
    List<SeedInfo> tempSeedInfoList = new List<SeedInfo>();
    List<Effect_Seed_Info> tempEffect_Seed_InfoList = new List<Effect_Seed_Info>();

    float startPosX;
    float startPosY;
    int tempCountX;
    int tempCountY;

    protected override void AfterInit()
    {
        Managers.Self.GetAllSeedInfo(mPotItem.M_PotType, ref tempSeedInfoList);

        tempCountX = tempSeedInfoList.Count > 1 ? 2 : tempSeedInfoList.Count;
        // Example with 5 seeds and spacing 100: two columns give startPosX -50, and three rows
        // (odd) give startPosY 100 through integer division, so the fifth entry lands at
        // (-50,-100) and the sprite grows to 200 by 300.
        startPosX = tempCountX % 2 == 0 ? -(tempCountX / 2 - 0.5f) * spaceX : -(tempCountX / 2) * spaceX;

        tempCountY = tempSeedInfoList.Count / 2 + tempSeedInfoList.Count % 2;
        startPosY = tempCountY % 2 == 0 ? (tempCountY / 2 - 0.5f) * spaceY : tempCountY / 2 * spaceY;

        tempEffect_Seed_InfoList.Clear();
        for (int i = 0; i != tempSeedInfoList.Count; i++)
        {
            tempEffect_Seed_Info = ObjectManagers.GetSingleEffect("Effect_Seed_Info") as Effect_Seed_Info;
            tempEffect_Seed_Info.Init(mPotItem, transform, new Vector3(startPosX + i % 2 * spaceX, startPosY - i / 2 * spaceY, -10));
            tempEffect_Seed_Info.SetInfo(this, tempSeedInfoList[i].id, tempSeedInfoList[i].count);

            tempEffect_Seed_InfoList.Add(tempEffect_Seed_Info);
        }

        // With no seeds the loop adds nothing, and the size works out to mSpriteWidth - spaceX by
        // mSpriteHeight - spaceY.
        mSprite.width = mSpriteWidth + (int)((tempCountX - 1) * spaceX);
        mSprite.height = mSpriteHeight + (int)((tempCountY - 1) * spaceY);

        top.localPosition = new Vector3(top.localPosition.x, startPosY, top.localPosition.z);
        bottom.localPosition = new Vector3(bottom.localPosition.x, -startPosY, bottom.localPosition.z);
    }

    //使用此种子
    public void Use(string seedId)
    {
        //更新种子信息
        if (Managers.Self.UseSeed(mPotItem.M_PotType, seedId))
        {
            //更新种子信息
            mPotItem.SetSeed(seedId);
        }

        // The pot's link to this panel is cleared before Recycle, whether or not UseSeed
        // succeeded.
        mPotItem.M_Effect_Seed_Select = null;
        Recycle();
    }

    //关闭按钮
    void Button_Close()
    {
        mPotItem.M_Effect_Seed_Select = null;
        Recycle();
    }

    protected override void BeforeRecycle()
    {
        for (int i = 0; i != tempEffect_Seed_InfoList.Count; i++)
        {
            tempEffect_Seed_InfoList[i].Recycle();
        }

        tempEffect_Seed_InfoList.Clear();
    }
}
