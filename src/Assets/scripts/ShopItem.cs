/*
 * Drives one shop entry widget. Init places it under a parent, fills the icon, localized name,
 * description, price and unlock level from the item's JSON config, and then calls CheckIsUnlock.
 * CheckIsUnlock compares the saved player level with the unlock level to toggle the lock and buy
 * objects. In Customize mode it also reads a saved purchase flag to show the installed marker. The
 * isLock and buyState fields it sets are what gate Click, which forwards to Managers only for
 * unlocked items that are not yet bought.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// Passed through to Managers on click; within this class only Customize changes behaviour, by
/// adding the purchase and installed check.
/// </summary>
public enum ShopMode
{
    Normal,
    IOSUp,
    Customize,
    IOSBuy,
    Watering,
    Seed,
    Pot,
    Ferts,
    Vinly,
}

public class ShopItem : MonoBehaviour
{
    public UISprite icon;
    public UISprite mSprite_BG;
    public UISprite mSprite_Lock;
    public GameObject buyObj;
    public GameObject lockObj;
    public GameObject installedObj;
    public UILabel label_Name;
    public UILabel label_Des;
    public UILabel label_Price;
    public UILabel label_Required;

    /// <summary>
    /// Init sets id, unlockLevel and price, and CheckIsUnlock, Click and the properties read them,
    /// so Init must run before any of those.
    /// </summary>
    private string id;
    private string unlockLevel;
    private string price;

    private ShopMode mShopMode;

    private bool isLock;
    /// <summary>
    /// Set to 1 only when an unlocked item in Customize mode has its saved purchase flag set;
    /// otherwise it is 0.
    /// </summary>
    private int buyState;

    public string Id
    {
        get { return id; }
    }

    /// <summary>
    /// Strips the " CASH" suffix that Init appended and parses the number back, e.g. "250 CASH"
    /// gives 250.
    /// </summary>
    public int Price
    {
        get { return int.Parse(price.Replace(" CASH", string.Empty)); }
    }

    //初始化数据,id->物品Id,parentTrans->放置到哪个父级下，pos->相对于父级的位置
    public void Init(string id, ShopMode mShopMode, Transform parentTrans, Vector3 pos, float bgWidth)
    {
        this.id = id;
        this.mShopMode = mShopMode;
        // The scale is reset to one after reparenting so the widget keeps its own size, and pos is
        // then applied relative to the new parent.
        this.transform.parent = parentTrans;
        this.transform.localScale = Vector3.one;
        this.transform.localPosition = pos;

        //设置Icon
        icon.spriteName = id;
        icon.MakePixelPerfect();

        //取得物品配置数据
        string data = Config.GetString(id);
        // Config holds each item's JSON under its id; the fields read below are name_ch/name_en,
        // des_ch/des_en, price and unlockLevel.
        JsonData jdItem = JsonMapper.ToObject<JsonData>(data);

        //设置名称
        label_Name.text = WJSystem.GetSystemLanuage(WJSystem.IsAutoGetLanuage) == WJSystem.Language.Chinese ? (string)jdItem["name_ch"] : (string)jdItem["name_en"];
        //设置功能信息
        label_Des.text = WJSystem.GetSystemLanuage(WJSystem.IsAutoGetLanuage) == WJSystem.Language.Chinese ? (string)jdItem["des_ch"] : (string)jdItem["des_en"];
        
        //设置价格
        price = ((int)jdItem["price"]).ToString() + " CASH";
        label_Price.text = price;

        //设置解锁等级
        unlockLevel = jdItem["unlockLevel"].ToString();
        // The unlock level is kept as text here and parsed into an int in CheckIsUnlock.
        label_Required.text = "LEVEL " + unlockLevel + " REQUIRED";

        //检测是否已解锁
        CheckIsUnlock();

        // Activation comes last, after every label and the lock state have been set.
        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Can be called again after the player's level changes to refresh the widget. The saved level
    /// defaults to 1; for example, level 3 against unlockLevel 5 locks the item, hiding buy and
    /// showing the lock label and sprite.
    /// </summary>
    public void CheckIsUnlock()
    {
        int curPlayerLevel = WJData.GetInt("curPlayerLevel", 1);
        if (curPlayerLevel < int.Parse(unlockLevel))
        {
            isLock = true;

            //购买按钮物体
            if (buyObj.activeSelf)
                buyObj.SetActive(false);

            //解锁Label
            if (!lockObj.activeSelf)
                lockObj.SetActive(true);

            if (!mSprite_Lock.gameObject.activeSelf)
            {
                mSprite_Lock.gameObject.SetActive(true);
            }
        }
        else
        {
            isLock = false;

            if (mSprite_Lock.gameObject.activeSelf)
            {
                mSprite_Lock.gameObject.SetActive(false);
            }
            
            if (lockObj.activeSelf)
                lockObj.SetActive(false);

            if (!buyObj.activeSelf)
                buyObj.SetActive(true);
        }

        //如果是定制模式则需要检测是否已安装
        if (!isLock && mShopMode == ShopMode.Customize)
        {
            // The saved int under the item's own id works as a purchase flag; a value of 1 hides
            // buy and the lock sprite and shows the installed object.
            buyState = WJData.GetInt(id, 0);
            //已购买后再判断是否已安装
            if (buyState == 1)
            {
                if (mSprite_Lock.gameObject.activeSelf)
                {
                    mSprite_Lock.gameObject.SetActive(false);
                }

                if (buyObj.activeSelf)
                    buyObj.SetActive(false);
                if (!installedObj.activeSelf)
                    installedObj.SetActive(true);
            }
            else
            {
                if (installedObj.activeSelf)
                    installedObj.SetActive(false);
            }
            
        }
        else
        {
            // Locked items and modes other than Customize count as unbought, so installed stays
            // hidden.
            buyState = 0;
            if (installedObj.activeSelf)
                installedObj.SetActive(false);
        }
    }

    /// <summary>
    /// Ignores input while the item is locked, or once it is bought in Customize mode; otherwise it
    /// hands this item and its mode to Managers.
    /// </summary>
    private void Click()
    {
        if (isLock)
        {
            return;
        }

        if (buyState == 1)
        {
                return;
        }
        else
        {
            Managers.Self.Click(this, mShopMode);
        }
    }
}
