/*
 * Horizontal vinly picker. After Init it fetches every vinly from Managers and spawns one pooled
 * Effect_Vinly_Info for each. It then sizes the background and centres the top and bottom pieces.
 * Use forwards a choice to Managers.DragVinly, and Recycle also returns the child entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class Effect_Vinly_Select : Effect
{
    public Transform top;
    public Transform bottom;
    public UISprite mSprite;
    public int mSpriteWidth = 100;
    public float spaceX = 100;
    public float startPosX;

    List<VinlyInfo> tempVinlyInfoList = new List<VinlyInfo>();
    List<Effect_Vinly_Info> tempEffect_Vinly_InfoList = new List<Effect_Vinly_Info>();
    Effect_Vinly_Info tempEffect_Vinly_Info;
    int tempCountX;

    protected override void AfterInit()
    {
        Managers.Self.GetAllVinlyInfo(ref tempVinlyInfoList);
        tempCountX = tempVinlyInfoList.Count;
        tempEffect_Vinly_InfoList.Clear();
        for (int i = 0; i != tempVinlyInfoList.Count; i++)
        {
            tempEffect_Vinly_Info = ObjectManagers.GetSingleEffect("Effect_Vinly_Info") as Effect_Vinly_Info;
            // Entries sit spaceX apart, starting at startPosX.
            tempEffect_Vinly_Info.Init(null, transform, new Vector3(startPosX + (i * spaceX), 0, -10));
            tempEffect_Vinly_Info.SetInfo(this, tempVinlyInfoList[i].id, tempVinlyInfoList[i].count);
            tempEffect_Vinly_InfoList.Add(tempEffect_Vinly_Info);
        }

        // The background widens by spaceX for each extra entry, so 3 entries with the defaults
        // give 100 + 2 × 100 = 300.
        mSprite.width = mSpriteWidth + (int)((tempCountX - 1) * spaceX);
        // With an even count the centre is midway between the two middle entries, and with an odd
        // count it is the middle entry. For example, entries at 0, 100, 200 and 300 give 100 + 50
        // = 150.
        float topPosX = tempCountX % 2 == 0 ? tempEffect_Vinly_InfoList[(tempCountX / 2) - 1].transform.localPosition.x + (spaceX * 0.5f) : tempEffect_Vinly_InfoList[(tempCountX / 2)].transform.localPosition.x;
        top.localPosition = new Vector3(topPosX, top.localPosition.y, top.localPosition.z);
        bottom.localPosition = new Vector3(topPosX, bottom.localPosition.y, bottom.localPosition.z);
    }

    public void Use(string vinlyId, Vector3 pos)
    {
        Managers.Self.DragVinly(vinlyId, pos);
    }

	private void Button_Close()
	{
		Recycle();
	}

    protected override void BeforeRecycle()
    {
        // Clears the Managers field before the children go back to the pool.
        Managers.Self.tempEffect_Vinly_Select = null;
        for (int i = 0; i != tempEffect_Vinly_InfoList.Count; i++)
        {
            tempEffect_Vinly_InfoList[i].Recycle();
        }
        tempEffect_Vinly_InfoList.Clear();
    }
}
