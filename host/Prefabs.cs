// What the prefab files hold beyond blank placeholders: parts a script expects together on one object
// (a colour tween on the label it fades, a visitor's move on the visitor). Each prefab is shaped here, then filled as usual.
using UnityEngine;

public static class Prefabs
{
    public static void Build(GameObject prefab)
    {
        VisitItem visitor = prefab.GetComponent<VisitItem>();
        if (visitor != null)
        {
            // the visitor walks in and out as a whole
            visitor.mWJTweenPosition = prefab.AddComponent<WJTweenPosition>();
        }
        Effect_Text_Note note = prefab.GetComponent<Effect_Text_Note>();
        if (note != null)
        {
            note.mWJTweenColor_Exp = FadingLabel(prefab, "label_Exp", out note.label_Exp);
            note.mWJTweenColor_SellCount = FadingLabel(prefab, "label_SellCount", out note.label_SellCount);
            note.mWJTweenColor_SellPrice = FadingLabel(prefab, "label_SellPrice", out note.label_SellPrice);
        }
        Effect_UI_Sell_Alien alien = prefab.GetComponent<Effect_UI_Sell_Alien>();
        if (alien != null)
        {
            alien.mWJTweenColor_Exp = FadingLabel(prefab, "label_Exp", out alien.label_Exp);
            alien.mWJTweenColor_SellCount = FadingLabel(prefab, "label_SellCount", out alien.label_SellCount);
        }
        // the buy prompt's texts, one for each shop tab it opens
        Effect_Seed_Buy buy = prefab.GetComponent<Effect_Seed_Buy>();
        if (buy != null)
        {
            buy.des_Water = "No water left. Buy some?";
            buy.des_Seed = "No seed for this pot. Buy some?";
            buy.des_Pot = "No pot here. Buy one?";
            buy.des_Ferts = "No fertiliser. Buy some?";
            buy.des_Vinly = "No records. Buy some?";
        }
    }

    // a label with its colour tween on the same object
    private static WJTweenColor FadingLabel(GameObject prefab, string name, out UILabel label)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = prefab.transform;
        label = obj.AddComponent<UILabel>();
        WJTweenColor tween = obj.AddComponent<WJTweenColor>();
        tween.type = WJTweenColor.Type.Label;
        return tween;
    }
}
