/*
 * One seed entry: SetInfo shows the sprite named by the seed id and its count, and remembers the
 * owning panel, so that Button_Use can pass the id back to that panel's Use.
 */
using UnityEngine;

//种子信息面板
public class Effect_Seed_Info : Effect
{
    public UISprite mSprite;
    public UILabel label;
    
    Effect_Seed_Select mEffect_Seed_Select;                 //所在的选种子面板
    string seedId;
    
    //更新信息
    public void SetInfo(Effect_Seed_Select mEffect_Seed_Select, string seedId, int count)
    {
        this.mEffect_Seed_Select = mEffect_Seed_Select;
        this.seedId = seedId;

        mSprite.spriteName = seedId;
        mSprite.MakePixelPerfect();

        label.text = count.ToString();
    }

    //使用此种子
    void Button_Use()
    {
        mEffect_Seed_Select.Use(seedId);
    }
}
