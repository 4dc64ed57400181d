/*
 * Shows a level-up panel. Play activates the panel, starts music and runs a coroutine that fades
 * in the title and scales the animation. For levels up to maxTipsPlayerLevel it then fades the
 * title out and fades in an icon plus localized text read as JSON from Config. The tap-here object
 * appears only when the coroutine ends, and its handler hides the panel; isPlay blocks a second
 * run until then.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class UpgradePanel : MonoBehaviour
{
    public GameObject obj_TapHere;

    public WJTweenScale mWJTweenScale_Anim;
    public WJTweenColor mWJTweenColor_Title;
    public WJTweenColor mWJTweenColor_Label_Upgrade;
    public WJTweenColor mWJTweenColor_Icon_Upgrade;

    public UISprite icon_Upgrade;
    public UILabel label_Upgrade;

    public float duration_AnimDuration = 3f;
    public float duration_ShowDuration = 3f;
    public float duration_ShowUpgradeInfo = 1f;

    /// <summary>
    /// Set in Play and cleared near the end of PlayAsync.
    /// </summary>
    private bool isPlay;

    public void Play()
    {
        if (isPlay)
            return;
        isPlay = true;

        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }
        StartCoroutine(PlayAsync());
        WJMusics.Self.Play(SoundId.sound_22);
    }

    private IEnumerator PlayAsync()
    {
        // Hides what a previous run left showing, so the detail label and icon start hidden.
        if (obj_TapHere.activeSelf)
        {
            obj_TapHere.SetActive(false);
        }

        if (mWJTweenColor_Label_Upgrade.gameObject.activeSelf)
        {
            mWJTweenColor_Label_Upgrade.gameObject.SetActive(false);
        }

        if (mWJTweenColor_Icon_Upgrade.gameObject.activeSelf)
        {
            mWJTweenColor_Icon_Upgrade.gameObject.SetActive(false);
        }

        //播放标题效果
        if (!mWJTweenColor_Title.gameObject.activeSelf)
        {
            mWJTweenColor_Title.gameObject.SetActive(true);
        }
        mWJTweenColor_Title.Play(duration_ShowDuration, true);
        //播放升级动画
        mWJTweenScale_Anim.Play(duration_AnimDuration);

        // Waits 0.05 s past the title fade before reading the level.
        yield return new WaitForSeconds(duration_ShowDuration + 0.05F);

        // The stored level defaults to 1, and values of 0 or below are raised to 1; e.g. a stored
        // 0 becomes 1.
        int level = WJData.GetInt("curPlayerLevel", 1);

        if (level <= 1)
        {
            level = 1;
        }

        // Above maxTipsPlayerLevel the title stays on screen and the flow goes straight to the
        // tap-here step.
        if (level <= WJManagers.Self.maxTipsPlayerLevel)
        {
            mWJTweenColor_Title.Play(duration_ShowDuration * 0.5f, false);
            yield return new WaitForSeconds(duration_ShowDuration * 0.5f);
            //等级详细信息提示
            if (!mWJTweenColor_Label_Upgrade.gameObject.activeSelf)
            {
                mWJTweenColor_Label_Upgrade.gameObject.SetActive(true);
            }
            
            mWJTweenColor_Label_Upgrade.Play(duration_ShowUpgradeInfo, true);

            if (!mWJTweenColor_Icon_Upgrade.gameObject.activeSelf)
            {
                mWJTweenColor_Icon_Upgrade.gameObject.SetActive(true);
            }
            
            mWJTweenColor_Icon_Upgrade.Play(duration_ShowUpgradeInfo, true);

            // The same id builds both the sprite name, Upgrade_ followed by the id, and the Config
            // key whose JSON holds des_ch and des_en.
            string id = "Up_" + WJManagers.Self.GetOXIndex(level);

            icon_Upgrade.spriteName = "Upgrade_" + id;
            icon_Upgrade.MakePixelPerfect();

            string data = Config.GetString(id);
            JsonData jdItem = JsonMapper.ToObject<JsonData>(data);
            
            // A Chinese system language picks des_ch; every other language uses des_en.
            label_Upgrade.text = WJSystem.GetSystemLanuage(WJSystem.IsAutoGetLanuage) == WJSystem.Language.Chinese ? (string)jdItem["des_ch"] : (string)jdItem["des_en"];
            yield return new WaitForSeconds(duration_ShowUpgradeInfo + 0.05F);
            
        }
        // One more frame passes before isPlay clears and tap-here appears, including on the path
        // that skips the details.
        yield return null;

        isPlay = false;
        if (!obj_TapHere.activeSelf)
        {
            obj_TapHere.SetActive(true);
        }
    }

    private void Button_TapHere()
    {
        if (this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(false);
        }
    }
}
