/*
 * One fertilizer entry: SetInfo shows the sprite named by the fertilizer id and its count, and
 * remembers the owning panel, so that Button_Use can pass the id back to that panel's Use.
 */
using UnityEngine;

//肥料信息面板
public class Effect_Ferts_Info : Effect
{
    public UISprite mSprite;
    public UILabel label;

    Effect_Ferts_Select mEffect_Ferts_Select;               //所在的选肥料面板
    string fertId;

    //更新信息
    public void SetInfo(Effect_Ferts_Select mEffect_Ferts_Select,string fertId, int count)
    {
        this.mEffect_Ferts_Select = mEffect_Ferts_Select;
        this.fertId = fertId;

        mSprite.spriteName = fertId;
        mSprite.MakePixelPerfect();

        label.text = count.ToString();
    }

    //使用此肥料
    void Button_Use()
    {
        mEffect_Ferts_Select.Use(fertId);
    }
}
