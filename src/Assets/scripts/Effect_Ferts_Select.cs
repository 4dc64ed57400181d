/*
 * Lays out one Effect_Ferts_Info entry for each fertilizer the manager reports, in a two-column
 * grid centered on the panel. It then sizes the background sprite and places top and bottom at the
 * first-row height and its mirror. Use spends the chosen fertilizer, clears the pot's link to this
 * panel and recycles, and BeforeRecycle recycles the entries.
 */
using UnityEngine;
using System.Collections.Generic;

//使用肥料面板
public class Effect_Ferts_Select : Effect_PotItem
{
    public int mSpriteWidth = 100;                          //整个面板的宽,保持不变
    public int mSpriteHeight = 100;                         //整个面板的高,保持不变
    public float spaceX = 100;
    public float spaceY = 100;

    public Transform top;
    public Transform bottom;
    public UISprite mSprite;

    Effect_Ferts_Info tempEffect_Ferts_Info;
    List<FertInfo> tempFertInfoList = new List<FertInfo>();
    List<Effect_Ferts_Info> tempEffect_Ferts_InfoList = new List<Effect_Ferts_Info>();

    float startPosX;
    float startPosY;
    int tempCountX;
    int tempCountY;

    protected override void AfterInit()
    {
        Managers.Self.GetAllFertsInfo(ref tempFertInfoList);

        tempCountX = tempFertInfoList.Count > 1 ? 2 : tempFertInfoList.Count;
        // Example with 3 fertilizers and spacing 100: two columns give startPosX -50 and two rows
        // give startPosY 50, so the entries sit at (-50,50), (50,50) and (-50,-50), and the sprite
        // grows to 200 by 200.
        startPosX = tempCountX % 2 == 0 ? -(tempCountX / 2 - 0.5f) * spaceX : -(tempCountX / 2) * spaceX;

        tempCountY = tempFertInfoList.Count / 2 + tempFertInfoList.Count % 2;
        startPosY = tempCountY % 2 == 0 ? (tempCountY / 2 - 0.5f) * spaceY : tempCountY / 2 * spaceY;

        tempEffect_Ferts_InfoList.Clear();
        for (int i = 0; i != tempFertInfoList.Count; i++)
        {
            tempEffect_Ferts_Info = ObjectManagers.GetSingleEffect("Effect_Ferts_Info") as Effect_Ferts_Info;
            tempEffect_Ferts_Info.Init(mPotItem, transform, new Vector3(startPosX + i % 2 * spaceX, startPosY - i / 2 * spaceY, -10));
            tempEffect_Ferts_Info.SetInfo(this, tempFertInfoList[i].id, tempFertInfoList[i].count);

            tempEffect_Ferts_InfoList.Add(tempEffect_Ferts_Info);
        }

        // With no fertilizers the loop adds nothing, and the size works out to mSpriteWidth -
        // spaceX by mSpriteHeight - spaceY.
        mSprite.width = mSpriteWidth + (int)((tempCountX - 1) * spaceX);
        mSprite.height = mSpriteHeight + (int)((tempCountY - 1) * spaceY);

        top.localPosition = new Vector3(top.localPosition.x, startPosY, top.localPosition.z);
        bottom.localPosition = new Vector3(bottom.localPosition.x, -startPosY, bottom.localPosition.z);
    }

    //使用此肥料
    public void Use(string fertId)
    {
        //更新肥料信息
        if (Managers.Self.UseFerts(fertId))
        {
            //更新肥料信息
            mPotItem.SetFert(fertId);
        }

        // Only a true result from UseFerts applies the fertilizer to the pot, but the panel closes
        // either way.
        mPotItem.M_Effect_Ferts_Select = null;
        Recycle();
    }

    //关闭按钮
    void Button_Close()
    {
        mPotItem.M_Effect_Ferts_Select = null;
        Recycle();
    }

    protected override void BeforeRecycle()
    {
        for (int i = 0; i != tempEffect_Ferts_InfoList.Count; i++)
        {
            tempEffect_Ferts_InfoList[i].Recycle();
        }

        tempEffect_Ferts_InfoList.Clear();
    }
}
