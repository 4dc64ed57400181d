/*
 * Drives the trade dialog shown when a visitor arrives: Show(VisitInfo) picks one of four
 * sub-panels (normal buyer, robber, police, alien), fills its labels from stored player values and
 * JSON config entries, and caches the offer in fields such as sellCount, sellPrice, payPrice and
 * curPropPrice. The button handlers later read those cached values to charge money, remove weed,
 * grant experience, spawn effects and record task progress through Managers.Self. Show() and
 * Hide() scale the panel in and out, and Hide deactivates it only after the tween through a
 * coroutine. Every action that ends the visit routes through Hide, often after a delay long enough
 * for its effect to play. Dialog pop-up timing is run from Update, and a nested dance panel
 * reached by buying one prop has its own paid step-by-step loop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class SellPanel : MonoBehaviour
{
    /// <summary>
    /// Effects are parented under effectParentTrans and placed at the localPosition of effectPoint,
    /// shootPoint_0 or shootPoint_1; dance tip notes go under effectParent_Dance.
    /// </summary>
    public Transform effectParentTrans, effectPoint, effectParent_Dance, shootPoint_0, shootPoint_1;
    //缩放动效
    public WJTweenScale mWJTweenScale, mWJTweenScale_Dialog, mWJTweenScale_Dialog_Dance, mWJTweenScale_Head;
    //各面板
    public GameObject panel_Normal, panel_Robber, panel_Police, panel_Alien, panel_Dance,
                    alienWindow, button_Sell, button_Sell_Smoke_One, button_Sell_Smoke_Two, button_Sell_GetOut, button_BuyProp,
                    button_Pay_Robber, button_Pay_Police, button_Pay_Alien, button_Shoot, button_PayMoney;
    //其他
    public UITexture icon_Head;
    public UISprite icon_Prop, icon_Dollar, icon_Weed, icon_Body, icon_Body_Progress, level_Progress;
    public UILabel label_SellInfo, label_VisitName, label_Prop, label_Pay_Robber, label_Pay_Police, label_Pay_Dance, label_Info_Dance, label_CurExp, label_CurLevel, label_BuyInfo_Alien;
    public WJDialog mWJDialog, mWJDialog_Dance;

    /// <summary>
    /// fromScale and toScale are the shared endpoints for every scale tween here: showing plays
    /// from→to, while hiding and the head shrink play to→from.
    /// </summary>
    public Vector3 fromScale = new Vector3(0.1f, 0.1f, 1.0f);
    public Vector3 toScale = Vector3.one;
    /// <summary>
    /// duration_Show is reused as the panel tween length, the hide delay, the touch-lock time and
    /// the wait before the dialog bubble pops in.
    /// </summary>
    public float duration_Show = 1.0f, duration_Dialog = 0.5f, duration_Dialog_Dance = 0.5f, duration_GetOut = 0.5f;

    /// <summary>
    /// Cached state of the visitor currently shown, set by Show(VisitInfo) and read by the button
    /// handlers after it.
    /// </summary>
    private WeedType curWeedType;
    private VisitInfo curVisitInfo;
    private VisitHumanType curVisitHumanType;
    private Effect_UI_Sell tempEffect_UI_Sell;
    private Effect_UI_Deal_Success tempEffect_UI_Deal_Success;
    private Effect_UI_Smog tempEffect_UI_Smog;
    /// <summary>
    /// Scratch JSON object reused by every config lookup, so it holds only the entry parsed most
    /// recently.
    /// </summary>
    private JsonData tempJdItem;

    /// <summary>
    /// Config text and price strings are kept as strings and parsed with int.Parse when a button
    /// charges them; curPropPrice is the price Button_BuyProp actually charges.
    /// </summary>
    private string data, propName, propPrice0, propPrice1, curPropPrice;
    /// <summary>
    /// sellCountStr holds the per-type removal lines shown by the alien payment effect, and
    /// getTotalExp holds the xp the alien grants, both computed in Show.
    /// </summary>
    private string sellCount, sellPrice, payPrice, getTotalExp, sellCountStr;
    private int tempExp;

    private string buyId_Alien = "buy_00";
    /// <summary>
    /// iconIndex_Dance counts dance steps from 1; once it passes maxTimes_Dance (10) the tip button
    /// is hidden and the dance is finished.
    /// </summary>
    private int iconIndex_Dance, maxTimes_Dance = 10;
    private string keyHead_Dance = "Wuniang_", price_Dance = "0", des_Dance = string.Empty;

    /// <summary>
    /// Timer state that delays the visitor's dialog bubble until the panel has finished scaling in.
    /// </summary>
    private bool isShowDialog;
    private float curTime_ShowDialog;


    void Update()
    {
        // Show(VisitInfo) sets isShowDialog; after duration_Show seconds the flag is cleared so
        // the bubble pops in once per Show.
        if (isShowDialog)
        {
            curTime_ShowDialog += Time.deltaTime;
            if (curTime_ShowDialog >= duration_Show)
            {
                isShowDialog = false;
                curTime_ShowDialog = 0;

                // The bubble is scaled up before it is activated, so it appears growing from
                // fromScale rather than at full size.
                mWJTweenScale_Dialog.method = WJTweener.Method.SpeedDown;
                mWJTweenScale_Dialog.Play(fromScale, toScale, duration_Dialog);

                if (!mWJDialog.gameObject.activeSelf)
                {
                    mWJDialog.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Entry point for a visitor. The order matters: ShowPanel first resets head and buttons to
    /// their default visible state, and each branch below then hides or shows the extra buttons
    /// that apply to this visitor type.
    /// </summary>
    public void Show(VisitInfo mVisitInfo)
    {
        curVisitInfo = mVisitInfo;
        curVisitHumanType = mVisitInfo.mVisitHumanType;
        Show();

        // The bubble is hidden here and re-shown by Update once the panel tween finishes.
        if (mWJDialog.gameObject.activeSelf)
        {
            mWJDialog.gameObject.SetActive(false);
        }
        isShowDialog = true;
        curTime_ShowDialog = 0;

        // Head textures are looked up by visitor id plus a suffix; "_N" is used here and "_S"
        // after a smoke.
        SetHeadIcon(curVisitInfo.id + "_N");

        if (mVisitInfo.mVisitHumanType == VisitHumanType.Robber)
        {
            ShowPanel(VisitHumanType.Robber);
            label_VisitName.text = mVisitInfo.name;
            label_SellInfo.text = string.Empty;

            mWJDialog.SetDialog(mVisitInfo.dialog_1);

            // The pay demand comes from the config entry keyed by player level, for example
            // "pay_3" at level 3; the robber charges its money1 field and the police its money2
            // field.
            data = Config.GetString("pay_" + WJData.GetInt("curPlayerLevel", 1));
            tempJdItem = JsonMapper.ToObject<JsonData>(data);
            payPrice = tempJdItem["money1"].ToString();
            // A trailing space is appended to the displayed price.
            label_Pay_Robber.text = payPrice + " ";

            // The shoot button is offered to the robber only when the stored flag for Wupin_06
            // equals 1.
            if (WJData.GetInt("Wupin_06", 0) == 1)
            {
                if (!button_Shoot.activeSelf)
                {
                    button_Shoot.SetActive(true);
                }
            }
            else
            {
                if (button_Shoot.activeSelf)
                {
                    button_Shoot.SetActive(false);
                }
            }
            // Marks this special visit as active; each way out (pay, shoot, get out) later clears
            // it with false.
            Managers.Self.SetSpecialVisitState(VisitHumanType.Robber, true);
        }
        else if (mVisitInfo.mVisitHumanType == VisitHumanType.Police)
        {
            ShowPanel(VisitHumanType.Police);
            label_VisitName.text = mVisitInfo.name;
            label_SellInfo.text = string.Empty;

            mWJDialog.SetDialog(mVisitInfo.dialog_1);

            data = Config.GetString("pay_" + WJData.GetInt("curPlayerLevel", 1));
            tempJdItem = JsonMapper.ToObject<JsonData>(data);
            payPrice = tempJdItem["money2"].ToString();
            label_Pay_Police.text = payPrice + " ";
            Managers.Self.SetSpecialVisitState(VisitHumanType.Police, true);
        }
        else if (mVisitInfo.mVisitHumanType == VisitHumanType.Alien)
        {
            ShowPanel(VisitHumanType.Alien);

            // The alien counts both the totalWeedN and safeWeedN stored values for each of the
            // four types.
            int _totalWeed1 = WJData.GetInt("totalWeed1") + WJData.GetInt("safeWeed1"); //出售的weed数量
            int _totalWeed2 = WJData.GetInt("totalWeed2") + WJData.GetInt("safeWeed2");  //出售的weed数量
            int _totalWeed3 = WJData.GetInt("totalWeed3") + WJData.GetInt("safeWeed3"); //出售的weed数量
            int _totalWeed4 = WJData.GetInt("totalWeed4") + WJData.GetInt("safeWeed4"); //出售的weed数量
            int _totalWeedExp = 0;
            string tempStr = string.Empty;
            if (_totalWeed1 > 0)
            {
                tempStr += _totalWeed1 + " weed,";
            }

            if (_totalWeed2 > 0)
            {
                tempStr += _totalWeed2 + " ice,";
            }

            if (_totalWeed3 > 0)
            {
                tempStr += _totalWeed3 + " opium,";
            }

            if (_totalWeed4 > 0)
            {
                tempStr += _totalWeed4 + " ecstasy,";
            }

            // An empty string means all four counts were 0, so the offer shows "0 weed" for 0 xp
            // and no removal lines.
            if (tempStr.Equals(string.Empty))
            {
                tempStr = "[59D9CC]0 weed[-]";
                _totalWeedExp = 0;

                sellCountStr = string.Empty;
            }
            else
            {
                // Wraps the list in a colour tag and cuts at the last comma to drop the trailing
                // one. Example with 5 weed and 2 opium: "5 weed,2 opium," becomes "[59D9CC]5
                // weed,2 opium[-]".
                tempStr = "[59D9CC]" + tempStr;
                tempStr = tempStr.Substring(0, tempStr.LastIndexOf(','));
                tempStr += "[-]";
                // Xp is one third of the combined count, truncated: 5 + 0 + 2 + 0 = 7, and 7 / 3.0
                // = 2.33 becomes 2 xp.
                _totalWeedExp = (int)((_totalWeed1 + _totalWeed2 + _totalWeed3 + _totalWeed4) / 3.0f);

                string tempStr_1 = string.Empty;
                if (_totalWeed1 > 0)
                {
                    tempStr_1 += "-" + _totalWeed1 + " weed\n";
                }

                if (_totalWeed2 > 0)
                {
                    tempStr_1 += "-" + _totalWeed2 + " ice\n";
                }

                if (_totalWeed3 > 0)
                {
                    tempStr_1 += "-" + _totalWeed3 + " opium\n";
                }

                if (_totalWeed4 > 0)
                {
                    tempStr_1 += "-" + _totalWeed4 + " ecstasy\n";
                }
                sellCountStr = tempStr_1;
            }

            // Stored as a string so Button_Pay_Alien grants exactly the amount displayed here.
            getTotalExp = _totalWeedExp.ToString();
            label_VisitName.text = mVisitInfo.name;
            label_SellInfo.text = "Takes " + tempStr + " for " + _totalWeedExp + " xp";

            mWJDialog.SetDialog(mVisitInfo.dialog_1);

            Managers.Self.SetSpecialVisitState(VisitHumanType.Alien, true);
        }
        else
        {
            // Any other visitor type falls through to the normal buyer panel.
            ShowPanel(VisitHumanType.Pauper);

            // The second smoke button appears only when the stored flag for Wupin_01 equals 1.
            if (WJData.GetInt("Wupin_01", 0) == 1)
            {
                if (!button_Sell_Smoke_Two.activeSelf)
                {
                    button_Sell_Smoke_Two.SetActive(true);
                }
            }
            else
            {
                if (button_Sell_Smoke_Two.activeSelf)
                {
                    button_Sell_Smoke_Two.SetActive(false);
                }
            }

            // The prop button is hidden when the visitor has no prop ("None") or the prop flag is
            // already 1; Button_BuyProp sets that flag for props other than Wupin_04.
            if (mVisitInfo.propId.Equals("None") || (WJData.GetInt(mVisitInfo.propId, 0) == 1))
            {
                if (button_BuyProp.activeSelf)
                {
                    button_BuyProp.SetActive(false);
                }
            }
            else
            {
                icon_Prop.spriteName = mVisitInfo.propId;
                icon_Prop.MakePixelPerfect();

                data = Config.GetString(mVisitInfo.propId);
                tempJdItem = JsonMapper.ToObject<JsonData>(data);
                // The name comes from name_ch when the system language is Chinese and from name_en
                // otherwise.
                propName = (WJSystem.GetSystemLanuage(WJSystem.IsAutoGetLanuage) == WJSystem.Language.Chinese) ? (string)tempJdItem["name_ch"] : (string)tempJdItem["name_en"];
                propPrice0 = tempJdItem["price0"].ToString();
                propPrice1 = tempJdItem["price1"].ToString();
                // A fresh visit charges price0; the smoke buttons switch to price1.
                curPropPrice = propPrice0;
                CheckoutProp(mVisitInfo, false);

                if (!button_BuyProp.activeSelf)
                {
                    button_BuyProp.SetActive(true);
                }
            }

            label_VisitName.text = mVisitInfo.name;

            mWJDialog.SetDialog(mVisitInfo.dialog_1);

            // The weed type is drawn at random per visit and reused by the sell and smoke buttons
            // until the next Show.
            curWeedType = Managers.Self.GetWeedRandomType();
            icon_Weed.spriteName = "Icon_" + curWeedType.ToString();
            icon_Weed.MakePixelPerfect();
            // sellCount and sellPrice are filled through ref by the manager; a count of "0" means
            // no deal, so the sell button is hidden and the info label is cleared.
            Managers.Self.GetSellCountAndPrice(mVisitInfo.mVisitHumanType, curWeedType, ref sellCount, ref sellPrice);
            if (sellCount.Equals("0"))
            {
                label_SellInfo.text = string.Empty;
                if (button_Sell.activeSelf)
                {
                    button_Sell.SetActive(false);
                }
            }
            else
            {
                label_SellInfo.text = "Take [59D9CC]" + sellCount + " " + WJManagers.Self.GetWeedName(curWeedType) + "[-] for [41B72E]" + sellPrice + " cash[-]";

                if (!button_Sell.activeSelf)
                {
                    button_Sell.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// UnloadUnusedAssets runs before assigning the next head texture, so textures no longer
    /// referenced can be released.
    /// </summary>
    private void SetHeadIcon(string iconName)
    {
        Resources.UnloadUnusedAssets();
        icon_Head.mainTexture = ObjectPools.Self.GetNeedTexture(iconName);
        icon_Head.MakePixelPerfect();
    }

    /// <summary>
    /// Sets the prop button's label, clickability and tint. isCheap selects price1 instead of
    /// price0, and a price of "0" is shown as an empty label.
    /// </summary>
    private void CheckoutProp(VisitInfo mVisitInfo, bool isCheap)//检测道具是否解锁
    {
        if (mVisitInfo.propId.Equals("None"))
        {
            return;
        }

        // The prop is usable once the player's level reaches propUnlockLevel; otherwise the button
        // is disabled and the icon is drawn at half alpha.
        if (mVisitInfo.propUnlockLevel <= WJData.GetInt("curPlayerLevel", 1))
        {
            label_Prop.text = (isCheap) ? propPrice1 : propPrice0;
            if (label_Prop.text.Equals("0"))
            {
                label_Prop.text = string.Empty;
            }

            // Wupin_04 shows its name instead of a price and stays clickable because buying it
            // opens the dance panel without setting its owned flag, so it can be bought again.
            if (mVisitInfo.propId.Equals("Wupin_04"))
            {
                label_Prop.text = propName;
                button_BuyProp.collider.enabled = true;
            }
            else
            {
                // Other props can be clicked only while their stored owned flag is not 1.
                button_BuyProp.collider.enabled = (WJData.GetInt(mVisitInfo.propId, 0) == 1) ? false : true;
            }
            icon_Prop.color = Color.white;
        }
        else
        {
            button_BuyProp.collider.enabled = false;
            label_Prop.text = "Level " + mVisitInfo.propUnlockLevel + "\nrequired";
            icon_Prop.color = new Color(1, 1, 1, 0.5f);
        }
    }

    /// <summary>
    /// Scales the panel in and activates it; DelayOpenUITouch is given the same duration as the
    /// tween.
    /// </summary>
    public void Show()
    {
        mWJTweenScale.method = WJTweener.Method.SpeedDown;
        mWJTweenScale.Play(fromScale, toScale, duration_Show);

        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        Managers.Self.DelayOpenUITouch(duration_Show);
    }

    /// <summary>
    /// Recycles the sell and smog effects this panel holds, shrinks the panel, and deactivates it
    /// after the tween through DelayHideObj. Setting the fields to null lets the smoke buttons
    /// create a new smog effect on the next visit.
    /// </summary>
    public void Hide()
    {
        if (tempEffect_UI_Sell != null)
        {
            tempEffect_UI_Sell.Recycle();
            tempEffect_UI_Sell = null;
        }

        if (tempEffect_UI_Smog != null)
        {
            tempEffect_UI_Smog.Recycle();
            tempEffect_UI_Smog = null;
        }

        mWJTweenScale.method = WJTweener.Method.SpeedUp;
        mWJTweenScale.Play(toScale, fromScale, duration_Show);
        StartCoroutine(DelayHideObj(duration_Show));
        Managers.Self.DelayOpenUITouch(duration_Show);
    }

    /// <summary>
    /// Sells the cached offer. SetWeed with the negative count decides success; on failure the "Not
    /// enough drugs" effect plays and the panel stays open.
    /// </summary>
    public void Button_Sell()
    {
        int tempSellCount = int.Parse(sellCount);
        if (Managers.Self.SetWeed(curWeedType, -tempSellCount))
        {
            if (button_Sell.activeSelf)
            {
                button_Sell.SetActive(false);
            }

            // On success the player gains Sell-type xp and the cached sellPrice in money, and the
            // sell button is hidden so the deal cannot be repeated.
            tempExp = Managers.Self.GetItemExp(ExpType.Sell);
            Managers.Self.AddExp(tempExp);
            Managers.Self.SetMoney(int.Parse(sellPrice));

            tempEffect_UI_Sell = ObjectManagers.GetSingleEffect("Effect_UI_Sell") as Effect_UI_Sell;
            tempEffect_UI_Sell.Init(null, effectParentTrans, effectPoint.localPosition);
            tempEffect_UI_Sell.SetInfo("+" + tempExp + " xp", "-" + tempSellCount, sellPrice, WJManagers.Self.GetWeedName(curWeedType));
            tempEffect_UI_Sell.Play(WJManagers.Self.duration_Effect_UI_Sell);

            tempEffect_UI_Deal_Success = ObjectManagers.GetSingleEffect("Effect_UI_Deal_Success") as Effect_UI_Deal_Success;
            tempEffect_UI_Deal_Success.Init(null, effectParentTrans, effectPoint.localPosition);
            // The success effect runs 0.2 s longer than the sell effect; touch is locked and the
            // panel hides after that same longer time.
            tempEffect_UI_Deal_Success.Play(WJManagers.Self.duration_Effect_UI_Sell + 0.2f, curWeedType);

            WJMusics.Self.Play(SoundId.sound_18);
            Managers.Self.DelayOpenUITouch(WJManagers.Self.duration_Effect_UI_Sell + 0.2f);
            StartCoroutine(Button_Sell_Async(WJManagers.Self.duration_Effect_UI_Sell + 0.2f));

            Managers.Self.TaskTrace(TastType.SellItem, curWeedType.ToString());
            Managers.Self.TaskTrace(TastType.SellPerson, curVisitInfo.id);
        }
        else
        {
            tempEffect_UI_Sell = ObjectManagers.GetSingleEffect("Effect_UI_Sell") as Effect_UI_Sell;
            tempEffect_UI_Sell.Init(null, effectParentTrans, effectPoint.localPosition);
            tempEffect_UI_Sell.SetInfo("Not enough drugs!\nGo grow some.looser!", "0", "0", WJManagers.Self.GetWeedName(curWeedType));
            tempEffect_UI_Sell.Play(WJManagers.Self.duration_Effect_UI_Sell);
            WJMusics.Self.Play(SoundId.sound_20);
        }
    }

    /// <summary>
    /// Hides the panel once the sale effects have finished.
    /// </summary>
    IEnumerator Button_Sell_Async(float duration)
    {
        yield return new WaitForSeconds(duration);

        Hide();
    }

    /// <summary>
    /// Sends the visitor away: the head shrinks over duration_GetOut, and for robber, police or
    /// alien visitors the penalty in GetOutSpecialVisit is applied right away.
    /// </summary>
    public void Button_Sell_GetOut()
    {
        if (button_Sell_GetOut.activeSelf)
        {
            button_Sell_GetOut.SetActive(false);
        }

		mWJTweenScale_Head.method = WJTweener.Method.SpeedUp;
		mWJTweenScale_Head.Play(toScale, fromScale, duration_GetOut);

        //特殊访客处理
        if (curVisitInfo.mVisitHumanType == VisitHumanType.Robber ||
            curVisitInfo.mVisitHumanType == VisitHumanType.Police ||
            curVisitInfo.mVisitHumanType == VisitHumanType.Alien)
        {
            GetOutSpecialVisit(curVisitInfo.mVisitHumanType);
        }

        StartCoroutine(Button_Sell_GetOut_Async(duration_GetOut));
        WJMusics.Self.Play(SoundId.sound_7);
    }

    /// <summary>
    /// After the head shrink the head object is deactivated and its scale restored to one;
    /// ShowPanel also resets scale on the next visit.
    /// </summary>
    IEnumerator Button_Sell_GetOut_Async(float duration)
    {
        Managers.Self.DelayOpenUITouch(duration);

        yield return new WaitForSeconds(duration);
        if (icon_Head.gameObject.activeSelf)
        {
            icon_Head.gameObject.SetActive(false);
            icon_Head.transform.localScale = Vector3.one;
        }
        Hide();
    }

    /// <summary>
    /// Applies the consequence of refusing a special visitor, then clears its visit state and calls
    /// RefreshData after the stored values have changed.
    /// </summary>
    private void GetOutSpecialVisit(VisitHumanType mVisitHumanType)
	{
        Managers.Self.mComicsPanel.Play(mVisitHumanType);

        if (curVisitInfo.mVisitHumanType == VisitHumanType.Robber)
        {
            // The robber zeroes the stored totalMoney and the four totalWeedN counts; the
            // safeWeedN counts are not reset here.
            WJData.SetInt("totalMoney",0);
            WJData.SetInt("totalWeed1", 0);
            WJData.SetInt("totalWeed2", 0);
            WJData.SetInt("totalWeed3", 0);
            WJData.SetInt("totalWeed4", 0);
            WJMusics.Self.Play(SoundId.sound_14);
        }
        else if (curVisitInfo.mVisitHumanType == VisitHumanType.Police)
        {
            Managers.Self.CheckoutByPolice();
            WJMusics.Self.Play(SoundId.sound_13);
        }
        else if (curVisitInfo.mVisitHumanType == VisitHumanType.Alien)
        {
            Managers.Self.ReduceCurExp();
            WJMusics.Self.Play(SoundId.sound_12);
        }

        Managers.Self.HideWarning();

        Managers.Self.SetSpecialVisitState(mVisitHumanType, false);

        Managers.Self.RefreshData();
    }

    /// <summary>
    /// Smoking with the visitor costs one unit of the current weed type. On success the head
    /// switches to the "_S" icon, the offer is recomputed through GetSellCountAndPrice, and the
    /// prop price drops to price1.
    /// </summary>
    public void Button_Sell_Smoke_One()
    {
        if (Managers.Self.SetWeed(curWeedType, -1))
        {
            if (button_Sell_Smoke_One.activeSelf)
            {
                button_Sell_Smoke_One.SetActive(false);
            }

            mWJTweenScale_Dialog.method = WJTweener.Method.SpeedDown;
            mWJTweenScale_Dialog.Play(fromScale, toScale, duration_Dialog);

            mWJDialog.SetDialog(curVisitInfo.dialog_2);
            SetHeadIcon(curVisitInfo.id + "_S");

            // The offer is fetched again after the smoke, so the count and price on the label can
            // differ from the first ones shown.
            Managers.Self.GetSellCountAndPrice(curVisitHumanType, curWeedType, ref sellCount, ref sellPrice);
            if (sellCount.Equals("0"))
            {
                label_SellInfo.text = string.Empty;
                if (button_Sell.activeSelf)
                {
                    button_Sell.SetActive(false);
                }
            }
            else
            {
                label_SellInfo.text = "Take [59D9CC]" + sellCount + " " + WJManagers.Self.GetWeedName(curWeedType) + "[-] for [41B72E]" + sellPrice + " cash[-]";

                if (!button_Sell.activeSelf)
                {
                    button_Sell.SetActive(true);
                }
            }

            curPropPrice = propPrice1;
            CheckoutProp(curVisitInfo, true);

            tempExp = Managers.Self.GetItemExp(ExpType.Smoke0);
            Managers.Self.AddExp(tempExp);

            tempEffect_UI_Sell = ObjectManagers.GetSingleEffect("Effect_UI_Sell") as Effect_UI_Sell;
            tempEffect_UI_Sell.Init(null, effectParentTrans, effectPoint.localPosition);
            tempEffect_UI_Sell.SetInfo("+"+tempExp+" xp", "-1", "0", WJManagers.Self.GetWeedName(curWeedType));
            tempEffect_UI_Sell.Play(WJManagers.Self.duration_Effect_UI_Sell);

            // The smog effect is created at most once per visit and kept until Hide recycles it,
            // so a second smoke does not stack another one.
            if (tempEffect_UI_Smog == null)
            {
                tempEffect_UI_Smog = ObjectManagers.GetSingleEffect("Effect_UI_Smog") as Effect_UI_Smog;
                tempEffect_UI_Smog.Init(null, effectParentTrans, Vector3.zero);
            }

            Managers.Self.TaskTrace(TastType.Smoke_One, curVisitInfo.id);

            WJMusics.Self.Play(SoundId.sound_28);
        }
        else
        {
            tempEffect_UI_Sell = ObjectManagers.GetSingleEffect("Effect_UI_Sell") as Effect_UI_Sell;
            tempEffect_UI_Sell.Init(null, effectParentTrans, effectPoint.localPosition);
            tempEffect_UI_Sell.SetInfo("Not enough drugs!\nGo grow some.looser!", "0", "0", WJManagers.Self.GetWeedName(curWeedType));
            tempEffect_UI_Sell.Play(WJManagers.Self.duration_Effect_UI_Sell);
            WJMusics.Self.Play(SoundId.sound_20);
        }
    }

    /// <summary>
    /// Same flow as Button_Sell_Smoke_One, but it uses dialog_3, Smoke1 xp and its own task and
    /// sound; it is only reachable when Show enabled it through the Wupin_01 flag.
    /// </summary>
    public void Button_Sell_Smoke_Two()
    {
        if (Managers.Self.SetWeed(curWeedType, -1))
        {
            if (button_Sell_Smoke_Two.activeSelf)
            {
                button_Sell_Smoke_Two.SetActive(false);
            }

            mWJTweenScale_Dialog.method = WJTweener.Method.SpeedDown;
            mWJTweenScale_Dialog.Play(fromScale, toScale, duration_Dialog);

            mWJDialog.SetDialog(curVisitInfo.dialog_3);
            SetHeadIcon(curVisitInfo.id + "_S");

            Managers.Self.GetSellCountAndPrice(curVisitHumanType, curWeedType, ref sellCount, ref sellPrice);
            if (sellCount.Equals("0"))
            {
                label_SellInfo.text = string.Empty;
                if (button_Sell.activeSelf)
                {
                    button_Sell.SetActive(false);
                }
            }
            else
            {
                label_SellInfo.text = "Take [59D9CC]" + sellCount + " " + WJManagers.Self.GetWeedName(curWeedType) + "[-] for [41B72E]" + sellPrice + " cash[-]";

                if (!button_Sell.activeSelf)
                {
                    button_Sell.SetActive(true);
                }
            }

            curPropPrice = propPrice1;
            CheckoutProp(curVisitInfo, true);

            tempExp = Managers.Self.GetItemExp(ExpType.Smoke1);
            Managers.Self.AddExp(tempExp);

            tempEffect_UI_Sell = ObjectManagers.GetSingleEffect("Effect_UI_Sell") as Effect_UI_Sell;
            tempEffect_UI_Sell.Init(null, effectParentTrans, effectPoint.localPosition);
            tempEffect_UI_Sell.SetInfo("+" + tempExp + " xp", "-1", "0", WJManagers.Self.GetWeedName(curWeedType));
            tempEffect_UI_Sell.Play(WJManagers.Self.duration_Effect_UI_Sell);

            if (tempEffect_UI_Smog == null)
            {
                tempEffect_UI_Smog = ObjectManagers.GetSingleEffect("Effect_UI_Smog") as Effect_UI_Smog;
                tempEffect_UI_Smog.Init(null, effectParentTrans, Vector3.zero);
            }

            Managers.Self.TaskTrace(TastType.Smoke_Two, curVisitInfo.id);

            WJMusics.Self.Play(SoundId.sound_16);
        }
        else
        {
            tempEffect_UI_Sell = ObjectManagers.GetSingleEffect("Effect_UI_Sell") as Effect_UI_Sell;
            tempEffect_UI_Sell.Init(null, effectParentTrans, effectPoint.localPosition);
            tempEffect_UI_Sell.SetInfo("Not enough drugs!\nGo grow some.looser!", "0", "0", WJManagers.Self.GetWeedName(curWeedType));
            tempEffect_UI_Sell.Play(WJManagers.Self.duration_Effect_UI_Sell);
            WJMusics.Self.Play(SoundId.sound_20);
        }
    }

    /// <summary>
    /// Charges curPropPrice, which is price0 on a fresh visit or price1 after a smoke. When
    /// SetMoney reports failure the money purchase screen opens instead.
    /// </summary>
    public void Button_BuyProp()
    {
        int buyPropPrice = int.Parse(curPropPrice);
        if (Managers.Self.SetMoney(-buyPropPrice))
        {
            // Wupin_04 opens the dance panel and keeps the main panel open without recording
            // ownership.
            if (curVisitInfo.propId.Equals("Wupin_04"))
            {
                ShowDancePanel();
            }
            else
            {
                if (button_BuyProp.activeSelf)
                {
                    button_BuyProp.SetActive(false);
                }

                // Storing 1 under the prop id marks it owned, which makes Show hide the buy button
                // for later visits.
                WJData.SetInt(curVisitInfo.propId, 1);
                Hide();

                // Wupin_10 is stored as owned but skips CheckoutPropIsBuy and the BuyProp task
                // record.
                if (!curVisitInfo.propId.Equals("Wupin_10"))
                {
                    Managers.Self.CheckoutPropIsBuy(curVisitInfo.propId);
                    Managers.Self.TaskTrace(TastType.BuyProp, curVisitInfo.propId);
                }
            }
        }
        else
        {
            Managers.Self.Button_BuyMoney();
        }
    }

    /// <summary>
    /// Pays the police demand cached in payPrice (money2 of the level's pay entry); success clears
    /// the police visit state and the warning.
    /// </summary>
    public void Button_Pay_Police()
    {
        if (Managers.Self.SetMoney(-int.Parse(payPrice)))
        {
            if (button_Pay_Police.activeSelf)
            {
                button_Pay_Police.SetActive(false);
            }
            Hide();
            Managers.Self.SetSpecialVisitState(VisitHumanType.Police, false);
            Managers.Self.HideWarning();

            Managers.Self.TaskTrace(TastType.PayPolice, "None");

            WJMusics.Self.Play(SoundId.sound_23);
        }
        else
        {
            Managers.Self.Button_BuyMoney();
        }
    }

    /// <summary>
    /// Pays the robber demand cached in payPrice (money1 of the level's pay entry); success clears
    /// the robber visit state and the warning.
    /// </summary>
    public void Button_Pay_Robber()
    {
        if (Managers.Self.SetMoney(-int.Parse(payPrice)))
        {
            if (button_Pay_Robber.activeSelf)
            {
                button_Pay_Robber.SetActive(false);
            }
            Hide();
            Managers.Self.SetSpecialVisitState(VisitHumanType.Robber, false);
            Managers.Self.HideWarning();

            Managers.Self.TaskTrace(TastType.PayRobber, "None");

            WJMusics.Self.Play(SoundId.sound_23);
        }
        else
        {
            Managers.Self.Button_BuyMoney();
        }
    }

    /// <summary>
    /// Accepting the alien charges no money: it grants the xp computed in Show, calls
    /// ClearAllOfTheWeeds, and hides after the effect plus 0.05 s.
    /// </summary>
    public void Button_Pay_Alien()
    {
        if (button_Pay_Alien.activeSelf)
        {
            button_Pay_Alien.SetActive(false);
        }
        Managers.Self.AddExp(int.Parse(getTotalExp));
        Managers.Self.ClearAllOfTheWeeds();

        Effect_UI_Sell_Alien tempEffect_UI_Sell_Alien = ObjectManagers.GetSingleEffect("Effect_UI_Sell_Alien") as Effect_UI_Sell_Alien;
        tempEffect_UI_Sell_Alien.Init(null, effectParentTrans, effectPoint.localPosition);
        tempEffect_UI_Sell_Alien.SetInfo("+" + getTotalExp, sellCountStr);
        tempEffect_UI_Sell_Alien.Play(WJManagers.Self.duration_Effect_UI_Sell);

        Managers.Self.SetSpecialVisitState(VisitHumanType.Alien, false);
        Managers.Self.DelayOpenUITouch(WJManagers.Self.duration_Effect_UI_Sell + 0.05f);
        StartCoroutine(Button_Pay_Alien_Async(WJManagers.Self.duration_Effect_UI_Sell + 0.05f));
        Managers.Self.HideWarning();
        Managers.Self.TaskTrace(TastType.PayTax, "None");
    }

    /// <summary>
    /// Hides the panel once the alien payment effect has finished.
    /// </summary>
    IEnumerator Button_Pay_Alien_Async(float duration)
    {
        yield return new WaitForSeconds(duration);

        Hide();
    }

    /// <summary>
    /// Shooting the robber clears the robber visit state at once; the reward and hide happen in
    /// Button_Shoot_Async after the gun animation reaches MiddleDuration.
    /// </summary>
    public void Button_Shoot()
    {
        if (button_Shoot.activeSelf)
        {
            button_Shoot.SetActive(false);
        }
        Effect_Anim_Shoot tempEffect_Anim_Shoot = ObjectManagers.GetSingleEffect("Effect_Anim_Shoot") as Effect_Anim_Shoot;
        tempEffect_Anim_Shoot.Init(null, effectParentTrans, shootPoint_0.localPosition);
        tempEffect_Anim_Shoot.Play();
        StartCoroutine(Button_Shoot_Async(tempEffect_Anim_Shoot.MiddleDuration));
        Managers.Self.SetSpecialVisitState(VisitHumanType.Robber, false);
        Managers.Self.HideWarning();
    }

    /// <summary>
    /// Runs in three stages: wait for the gun animation's middle, play the shot, shrink the head
    /// and pay the reward, then wait for the sell effect before hiding.
    /// </summary>
    IEnumerator Button_Shoot_Async(float duration)
    {
        yield return new WaitForSeconds(duration);

        WJMusics.Self.Play(SoundId.sound_27);

        Effect_Anim_UI_Shoot tempEffect_Anim_UI_Shoot = ObjectManagers.GetSingleEffect("Effect_Anim_UI_Shoot") as Effect_Anim_UI_Shoot;
        tempEffect_Anim_UI_Shoot.Init(null, effectParentTrans, shootPoint_1.localPosition);
        tempEffect_Anim_UI_Shoot.Play(ClipName.Shoot_1);

        mWJTweenScale_Head.method = WJTweener.Method.SpeedUp;
        mWJTweenScale_Head.Play(toScale, fromScale, duration_GetOut);

        int _curPlayerLevel = WJData.GetInt("curPlayerLevel", 1);
        // The reward range grows with level. At level 3 min is 3*10+50 = 80 and max is 3*20+100 =
        // 160; the integer Random.Range excludes the max, so the reward is 80 to 159.
        int _minCount = _curPlayerLevel * 10 + 50;
        int _maxCount = _curPlayerLevel * 2 * 10 + 100;
        int _awardCount = Random.Range(_minCount, _maxCount);
        Managers.Self.SetMoney(_awardCount);

        tempEffect_UI_Sell = ObjectManagers.GetSingleEffect("Effect_UI_Sell") as Effect_UI_Sell;
        tempEffect_UI_Sell.Init(null, effectParentTrans, effectPoint.localPosition);
        tempEffect_UI_Sell.SetInfo("0", "0", "+" + _awardCount, WJManagers.Self.GetWeedName(curWeedType));
        tempEffect_UI_Sell.Play(WJManagers.Self.duration_Effect_UI_Sell);

        // TaskTrace is recorded after Hide, at the end of the coroutine.
        yield return new WaitForSeconds(WJManagers.Self.duration_Effect_UI_Sell);
        Hide();

        Managers.Self.TaskTrace(TastType.Shot, "None");
    }

    /// <summary>
    /// Restarts the dance at step 0 so that UpdateDanceData moves it to step 1, then shows the
    /// panel and tip button.
    /// </summary>
    private void ShowDancePanel()
    {
        iconIndex_Dance = 0;
        UpdateDanceData();

        if (!panel_Dance.activeSelf)
        {
            panel_Dance.SetActive(true);
        }

        if (!button_PayMoney.activeSelf)
        {
            button_PayMoney.SetActive(true);
        }

        WJMusics.Self.Play(SoundId.sound_39);
        WJMusics.Self.Play(SoundId.sound_37);
    }

    /// <summary>
    /// Moves the dance one step and loads that step's config. Past maxTimes_Dance the tip button is
    /// hidden, the meter is filled and DanceDone is recorded instead.
    /// </summary>
    private void UpdateDanceData()
    {
        ++iconIndex_Dance;
        if (iconIndex_Dance > maxTimes_Dance)
        {
			if (button_PayMoney.activeSelf)
            {
				button_PayMoney.SetActive(false);
			}
			// At step 11 the fill is (11-1)/10 = 1.0, so the meter is full.
			icon_Body_Progress.fillAmount = (iconIndex_Dance - 1) * 1.0f / maxTimes_Dance;
			Managers.Self.TaskTrace(TastType.DanceDone, "None");
			return;
		}
		
		Managers.Self.TaskTrace(TastType.Dance, "None");
		
        // The key is rebuilt from its prefix each call so the += below does not accumulate; step 2
        // gives "Wuniang_" + GetOXIndex(1) + "_2".
        keyHead_Dance = "Wuniang_";
		keyHead_Dance += WJManagers.Self.GetOXIndex(1);
        keyHead_Dance += "_" + iconIndex_Dance;
        data = Config.GetString(keyHead_Dance);
        tempJdItem = JsonMapper.ToObject<JsonData>(data);
        price_Dance = tempJdItem["price"].ToString();
        label_Pay_Dance.text = "Tap\nto tip\n" + price_Dance + " cash";

        string _name = (WJSystem.GetSystemLanuage(WJSystem.IsAutoGetLanuage) == WJSystem.Language.Chinese) ? (string)tempJdItem["name_ch"] : (string)tempJdItem["name_en"];
        label_Info_Dance.text = "Raise\nhorey meter\nto make\n" + _name + "\nstrip and\nget extra xp";

        // The meter shows completed steps: step 1 fills 0, step 5 fills 0.4.
        icon_Body_Progress.fillAmount = (iconIndex_Dance - 1) * 1.0f / maxTimes_Dance;
        icon_Body.spriteName = (string)tempJdItem["icon_Body"];
        icon_Body.MakePixelPerfect();
       

        des_Dance = (WJSystem.GetSystemLanuage(WJSystem.IsAutoGetLanuage) == WJSystem.Language.Chinese) ? (string)tempJdItem["des_ch"] : (string)tempJdItem["des_en"];
		
        mWJDialog_Dance.SetDialog(des_Dance);

        mWJTweenScale_Dialog_Dance.method = WJTweener.Method.SpeedDown;
        // The dialog tween is played with only a duration, so its scale endpoints come from the
        // tween component itself.
        mWJTweenScale_Dialog_Dance.Play(duration_Dialog_Dance);
    }

    private void HideDancePanel()
    {
        if (panel_Dance.activeSelf)
        {
            panel_Dance.SetActive(false);
        }
    }

    /// <summary>
    /// Closes the dance panel and stops the sound started by ShowDancePanel.
    /// </summary>
    private void Button_Back()
    {
        HideDancePanel();
        WJMusics.Self.Stop(SoundId.sound_39);
    }

    /// <summary>
    /// Tipping charges price_Dance, the price loaded for the current step, and then advances to the
    /// next step; a failed charge opens the money purchase screen.
    /// </summary>
    private void Button_PayMoney()
    {
        if (Managers.Self.SetMoney(-int.Parse(price_Dance)))
        {
            Effect_Note_0 tempEffect_Note = ObjectManagers.GetSingleEffect("Effect_Note_0") as Effect_Note_0;
            tempEffect_Note.Init(null, effectParent_Dance, Vector3.zero);
            tempEffect_Note.Play("-", int.Parse(price_Dance));

            UpdateDanceData();

            // Random.Range(0, 2) returns 0 or 1, choosing between two tip sounds.
            int _randomSound = Random.Range(0, 2);
            if (_randomSound == 0)
            {
                WJMusics.Self.Play(SoundId.sound_37);
            }
            else
            {
                WJMusics.Self.Play(SoundId.sound_38);
            }
        }
        else
        {
            Managers.Self.Button_BuyMoney();
        }
    }

    /// <summary>
    /// Fills the alien window with level progress and the warp purchase price. Example: 50 current
    /// xp out of a 200 upgrade gives a fill of 0.25.
    /// </summary>
    public void Button_ShowAlien()
    {
        int _curPlayerLevel = WJData.GetInt("curPlayerLevel", 1);
        int _curExp = WJData.GetInt("curExp", 0);
        int _upgradeExp = Managers.Self.GetUpgradeExp(_curPlayerLevel);
        label_CurLevel.text = "Level " + _curPlayerLevel;
        label_CurExp.text = _curExp + " / " + _upgradeExp;
        level_Progress.fillAmount = _curExp * 1.0f / _upgradeExp;

        data = Config.GetString(buyId_Alien);
        JsonData _jdItem = JsonMapper.ToObject<JsonData>(data);
        // The price comes from the config entry buy_00.
        label_BuyInfo_Alien.text = "ENGAGE WARP\n( $" + _jdItem["price"] + " )";

        if (!alienWindow.activeSelf)
        {
            alienWindow.SetActive(true);
        }
        Managers.Self.TaskTrace(TastType.Warp, "None");
    }

    /// <summary>
    /// Closes the alien window and ends the alien visit without the xp exchange or the penalty.
    /// </summary>
    public void Button_Hide_Alien() // 对话界面隐藏
    {
        if (alienWindow.activeSelf)
        {
            alienWindow.SetActive(false);
        }
        Managers.Self.SetSpecialVisitState(VisitHumanType.Alien, false);
        Managers.Self.HideWarning();
        Hide();
    }

    private void Button_Back_Alien() // 弹窗返回
    {
        if (alienWindow.activeSelf)
        {
            alienWindow.SetActive(false);
        }
    }

    /// <summary>
    /// Hands the buy_00 purchase to the manager.
    /// </summary>
    private void Button_Buy_Alien()
    {
        Managers.Self.BuyMoney(buyId_Alien);
    }

    /// <summary>
    /// Resets the shared widgets to visible, turns all four sub-panels off, then turns on the one
    /// for visitType together with its pay button. The reset covers buttons hidden by earlier
    /// actions, such as sell, smoke or pay.
    /// </summary>
    private void ShowPanel(VisitHumanType visitType)
    {
        if (!icon_Head.gameObject.activeSelf)
        {
            icon_Head.gameObject.SetActive(true);
        }
        // Undoes the head shrink left by a previous get-out or shoot tween.
        icon_Head.transform.localScale = Vector3.one;

        if (!button_Sell.activeSelf)
        {
            button_Sell.SetActive(true);
        }
        if (!button_Sell_Smoke_One.activeSelf)
        {
            button_Sell_Smoke_One.SetActive(true);
        }
        if (!button_Sell_GetOut.activeSelf)
        {
            button_Sell_GetOut.SetActive(true);
        }

        if (panel_Robber.activeSelf)
        {
            panel_Robber.SetActive(false);
        }

        if (panel_Police.activeSelf)
        {
            panel_Police.SetActive(false);
        }

        if (panel_Alien.activeSelf)
        {
            panel_Alien.SetActive(false);
        }

        if (panel_Normal.activeSelf)
        {
            panel_Normal.SetActive(false);
        }

        if (visitType == VisitHumanType.Robber)
        {
            if (!panel_Robber.activeSelf)
            {
                panel_Robber.SetActive(true);
            }

            if (!button_Pay_Robber.activeSelf)
            {
                button_Pay_Robber.SetActive(true);
            }
        }
        else if (visitType == VisitHumanType.Police)
        {
            if (!panel_Police.activeSelf)
            {
                panel_Police.SetActive(true);
            }

            if (!button_Pay_Police.activeSelf)
            {
                button_Pay_Police.SetActive(true);
            }
        }
        else if (visitType == VisitHumanType.Alien) // 外星人对话界面
        {
            if (!panel_Alien.activeSelf)
            {
                panel_Alien.SetActive(true);
            }

            if (!button_Pay_Alien.activeSelf)
            {
                button_Pay_Alien.SetActive(true);
            }
        }
        else
        {
            if (!panel_Normal.activeSelf)
            {
                panel_Normal.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Deactivates the panel after the hide tween so it disappears only once it has shrunk.
    /// </summary>
    IEnumerator DelayHideObj(float duration)
    {
        yield return new WaitForSeconds(duration);
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }
}
