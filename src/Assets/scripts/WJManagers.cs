/*
 * Holds tunable game settings and shared helper routines in a persistent singleton reached through
 * Self. On pause it records the current time and has Managers save pot and attack data; on resume
 * it has Managers recompute that state and shows an interstitial ad. Helpers format zero-padded
 * indices and times, look up animation durations and attack-item default JSON in inspector lists,
 * compute attack rewards and map weed types to names. Facebook sharing and an iOS receipt check
 * also run here; the check is a coroutine that reports success back to Managers.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;
using Prime31;
using System;


/// <summary>
/// Plain id and count pairs; unlike the classes further down, these three lack
/// [System.Serializable].
/// </summary>
public class SeedInfo
{
    public string id;
    public int count;
}
public class FertInfo
{
    public string id;
    public int count;
}
public class VinlyInfo
{
    public string id;
    public int count;
}

[System.Serializable]public class NormalVisitTime
{
    public int leaveTime;

    public int mode1;
    public int mode2;
    public int mode3;
    public int mode4;
}

[System.Serializable]public class SpecialVisitTime
{
    public int normal;
    public int prop;
}

/// <summary>
/// Entries of allAnimClipInfoList that GetAnimDuration searches by clipName.
/// </summary>
[System.Serializable]
public class AnimClipInfo
{
    public ClipName clipName;
    [Range(0, 10)]
    public float duration;
}

[System.Serializable]
public class VisitInfo
{
    public VisitHumanType mVisitHumanType;
    public int openLevel;
    public int probability;
    public int propUnlockLevel;

    public string id;
    public string name;
    public string dialog_0;
    public string dialog_1;
    public string dialog_2;
    public string dialog_3;
    public string propId;
}

[System.Serializable]
public class SellTypeInfo
{
    public int level;
    public List<WeedType> mWeedTypeList;
}

public class SellInfo
{
    public int limitLevel;
    public List<SellPriceInfo> mSellPriceInfoList;
}

public class SellPriceInfo
{
    public string id;
    public int count;
    public int price1;
    public int price2;
    public int price3;
    public int price4;
}

[System.Serializable]
public class HeadInfo
{
    public string id;
    public Texture tex;
}

/// <summary>
/// Entries of allAttackItemInfoList; GetAttackItemDefaultData matches them by the enum name of
/// type.
/// </summary>
[System.Serializable]
public class AttackItemInfo
{
    public AttackItemType type; //当前道具类型
    public string defaultData;  //当前道具类型的默认数据json
}

[System.Serializable]
public class TaskInfo
{
    public string id;
    public string des;
    public string openId;
    public string propId;
    public string count;
    public string exp;

    public TastType type;

    public bool isCheck;
}

public class WJManagers : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it is null until an instance has awoken, and the last instance to run
    /// Awake overwrites it.
    /// </summary>
    private static WJManagers self;
    public static WJManagers Self
    {
        get { return self; }
    }

    //人物等级上限
    [Range(1, 200)]
    public int maxPlayerLevel = 150;
    [Range(1, 20)]
    public int maxTipsPlayerLevel = 11;

    //当前攻击的模式最多可以多少次
    [Range(1, 20)]
    public int attackModeMaxCount = 10;
    //攻击冷却时间
    [Range(1, 10)]
    public int attackCoolTimeLimit = 3;

    //攻击指定的模式时可以获得的数量
    [Range(1, 100)]
    public int modeCount_One = 10;
    [Range(1, 100)]
    public int modeCount_Two = 10;
    [Range(1, 100)]
    public int modeCount_Three = 10;
    [Range(1, 100)]
    public int modeCount_Four = 10;
    [Range(1, 100)]
    public int modeCount_Five = 10;
    [Range(1, 100)]
    public int modeCount_Six = 10;

    //加速时钱币的产生数量
    [Range(1, 10)]
    public int moneyItemCount = 5;
    //花盆类型总数
    [Range(2, 20)]
    public int potTotalCount = 12;
    //武器类型总数
    [Range(1, 20)]
    public int wupinTotalCount = 10;
    //NPC类型总数
    [Range(1, 100)]
    public int humanTotalCount = 10;
    //攻击类NPC类型总数
    [Range(1, 100)]
    public int attackHumanTotalCount = 12;
    //花盆最大存储数量
    [Range(0, 200)]
    public int potItemMaxWater = 100;
    //正常访问的最大索引
    [Range(0, 20)]
    public int normalVisitMaxIndex = 9;
    //特殊访问的最大索引
    [Range(0, 20)]
    public int specialVisitMaxIndex = 6;
    //背包物品的最大数量
    [Range(0, 1000)]
    public int shopItemMaxCount = 999;
    //访问NPC的总数
    [Range(0, 100)]
    public int visitMaxIndex = 15;
    //售卖物品的总数(用于索引关系)
    [Range(0, 1000)]
    public int sellMaxIndex = 90;
    //卖出类型的最大Index
    [Range(0, 3)]
    public int sellTypeMaxIndex = 3;
    //Robber等待时间
    [Range(0, 100)]
    public int leaveTime_Robber = 60;
    //Police等待时间
    [Range(0, 100)]
    public int leaveTime_Police = 60;
    //Alien1等待时间
    [Range(0, 100)]
    public int leaveTime_Alien = 60;

    //每个人物在每个等级可以完成的任务的上限
    [Range(1, 100)]
    public int maxCount_Task0 = 15;
    [Range(1, 100)]
    public int maxCount_Task1 = 15;

    //当前CoolAttack持续时间
    [Range(1, 3600)]
    public int duration_CoolAttack = 900;

    //花盆数据
    [Range(1, 30)]
    public int initWatering_001_Count = 15;
    //花盆数据初始化的默认json字符串
    public string potItemOriginJson = "{\"pId\":\"None\",\"sId\":\"None\",\"fId\":\"None\",\"leftWater\":0,\"leftGrowTime\":0,\"f\":0}";
    /// <summary>
    /// Both templates carry the same keys; the origin one has no pot (pId None), while the default
    /// one starts with Pot_001.
    /// </summary>
    public string potItemDefaultJson = "{\"pId\":\"Pot_001\",\"sId\":\"None\",\"fId\":\"None\",\"leftWater\":0,\"leftGrowTime\":0,\"f\":0}";
    //动画播放时间
    [Range(0, 10)]
    public float duration_Anim_Shoot = 1f;
    [Range(0, 10)]
    public float duration_Anim_UI_Shoot = 1f;
    [Range(0, 10)]
    public float duration_VisitItemShow = 1f;

    //做特效使用
    [Range(0, 10)]
    public float duration_Effect_UI_Sell = 1.5f;
    [Range(0, 10)]
    public float duration_Effect_Seed_Collect = 1.5f;
    [Range(0, 10)]
    public float duration_Effect_Note_0 = 1f;
    [Range(0, 10)]
    public float duration_Effect_Note_1 = 1f;

    //默认任务信息
    public string defaultTask0 = "R1001";
    public string defaultTask1 = "T1001";

    //服务器验证使用的网址
    public string checkURL;
    public string iosVerificationURL;
    public string iosVerificationURL_Test;

    //所有攻击道具类型和对应的默认json数据
	public List<AttackItemInfo> allAttackItemInfoList;

    //包含所有动画剪辑的名称和对应duration参数
    [SerializeField]
    public List<AnimClipInfo> allAnimClipInfoList;

    /// <summary>
    /// Registers the singleton and keeps its GameObject alive across scene loads, so the settings
    /// and the pause handler persist.
    /// </summary>
    private void Awake()
    {
        self = this;
        GameObject.DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// Scratch string shared by GetOXIndex, GetOOXIndex and GetWeedName; each call overwrites it.
    /// </summary>
    private string tempStr;

    private void OnApplicationPause(bool isPause)
    {
        // On pause, game state is written only when Managers exists, but WJData.SaveData runs
        // either way so other stored values are still flushed.
        if (isPause)
        {
            //保存数据
            if (Managers.Self != null)
            {
                TimeSpan curDateTicks = new TimeSpan(DateTime.Now.Ticks);
                // Ticks wrapped in a TimeSpan give the whole seconds since the DateTime epoch,
                // stored as text under offDateTime.
                long offline = (long)curDateTicks.TotalSeconds;
                WJData.SetString("offDateTime", offline.ToString());

                Managers.Self.SaveAllOfPotItemData();
                Managers.Self.RecordAttackData();
            }
            //保存数据
            WJData.SaveData();
        }
        else
        {
            // On resume, Managers recomputes attack and pot state first; the interstitial below is
            // shown whether or not Managers exists.
            if (Managers.Self != null)
            {
                Managers.Self.CheckoutAttackInfo();
                Managers.Self.CheckoutAllPotItem();
            }
            ShowCharboost();
        }
    }

    /// <summary>
    /// Pads to two digits: 7 gives "07" and 12 gives "12"; values of 100 and above pass through
    /// unchanged.
    /// </summary>
    public string GetOXIndex(int index)
    {
        if (index / 10 > 0)
        {
            tempStr = index.ToString();
        }
        else
        {
            tempStr = "0" + index.ToString();
        }
        return tempStr;
    }

    /// <summary>
    /// Pads to three digits: 5 gives "005", 42 gives "042" and 123 gives "123".
    /// </summary>
    public string GetOOXIndex(int index)
    {
        if (index / 100 > 0)
        {
            tempStr = index.ToString();
        }
        else if (index / 10 > 0)
        {
            tempStr = "0" + index.ToString();
        }
        else
        {
            tempStr = "00" + index.ToString();
        }
        return tempStr;
    }

    private int min;
    private int sec;
    /// <summary>
    /// Only one unit is shown: 45 gives "45s", while 125 gives "2min" and the remaining 5 seconds
    /// are dropped.
    /// </summary>
    public string GetTimeStr(int time)
    {
        min = time / 60;
        sec = time % 60;

        return (min == 0 ? sec + "s" : min + "min");
    }

    /// <summary>
    /// Linear search that returns the first matching clip's duration, or 0 when the clip is not in
    /// the list.
    /// </summary>
    public float GetAnimDuration(ClipName clipName)
    {
        for (int i = 0; i != allAnimClipInfoList.Count; i++)
        {
            if (clipName == allAnimClipInfoList[i].clipName)
            {
                return allAnimClipInfoList[i].duration;
            }
        }

        return 0;
    }

    /// <summary>
    /// Hard levels 0, 1 and 2 scale the result by 1, by a random 1.2–1.5 or by a random 2–2.2; any
    /// other value leaves the factor 0, so the result is 0. At curLevel 7 with hard 0, Money gives
    /// 7*15 + (7/3)*50 = 105 + 100 = 205, while other types give 105 + 2 = 107.
    /// </summary>
    public int GetAttackCount(int getType, int hard, int curLevel)
    {
        float hardValue = 0;
        switch (hard)
        {
            case 0: hardValue = 1f;break;
            case 1: hardValue = UnityEngine.Random.Range(1.2f, 1.5f); break;
            case 2: hardValue = UnityEngine.Random.Range(2f, 2.2f); break;
        }
        if (getType == (int)WeedType.Money)
        {
            return (int)((curLevel * 15 + curLevel / 3 * 50) * hardValue);
        }
        else
        {
            return (int)((curLevel * 15 + curLevel / 3) * hardValue);
        }
    }

    /// <summary>
    /// Puts each word on its own line by turning every space into a newline.
    /// </summary>
    public string GetSpecialName(string tempName)
    {
        return tempName.Replace(" ", "\n");
    }

    //根据WeedType获取不同类型的名称
    public string GetWeedName(WeedType mWeedType)
    {
        switch (mWeedType)
        {
            case WeedType.Weed1:
                tempStr = "weed"; break;
            case WeedType.Weed2:
                tempStr = "ice"; break;
            case WeedType.Weed3:
                tempStr = "opium"; break;
            case WeedType.Weed4:
                tempStr = "ecstasy"; break;
            // Other values, such as Money, leave tempStr as the last helper call set it, so the
            // text returned depends on earlier calls.
            default:
                break;
        }
        return tempStr;
    }

    /// <summary>
    /// Same mapping as GetWeedName but from an int; it adds "cash" for Money and returns "error!"
    /// for anything else.
    /// </summary>
    public string GetGetTypeName(int getType)
    {
        if (getType == (int)WeedType.Weed1)
        {
            return "weed";
        }
        else if (getType == (int)WeedType.Weed2)
        {
            return "ice";
        }
        else if (getType == (int)WeedType.Weed3)
        {
            return "opium";
        }
        else if (getType == (int)WeedType.Weed4)
        {
            return "ecstasy";
        }
        else if (getType == (int)WeedType.Money)
        {
            return "cash";
        }
        return "error!";
    }

    //根据攻击Item的类型获取对应的默认数据
    public string GetAttackItemDefaultData(string type)
    {
        // The first entry whose enum name equals type wins. If none matches, the method logs and
        // returns an error message instead of JSON, so a caller parsing the result receives that
        // text.
        for (int i = 0; i != allAttackItemInfoList.Count; i++)
        {
            if (allAttackItemInfoList[i].type.ToString().Equals(type))
            {
                return allAttackItemInfoList[i].defaultData;
            }
        }
        Debug.LogError("GetAttackItemDefaultData | Error : type = " + type.ToString() + " is not find in allAttackItemInfoList !");
        return "Error ! in GetAttackItemDefaultData(string type)!";
    }

    public void ShowCharboost()
    {
        // The location passed is the integer 12 cast to CBLocation; this runs on every resume.
        ChartboostAndroid.showInterstitial((CBLocation)12);
    }

    public void Button_FaceBook()
    {
        // With a valid session the method posts; otherwise it only starts a login, and nothing is
        // posted by that call.
        bool isLog = FacebookAndroid.isSessionValid();
        //发送帖子
        if(isLog)
        {
            Facebook.instance.postMessageWithLinkAndLinkToImage("As the saying goes“Don't let your money direct you”,in the game I have dominated the money,and now I invest in unholy alliance cooperat with ams company and even get a reputation of a manor.", "https://play.google.com/store/apps/details?id=com.velrivex.money", "Make It Rain:wolf wall street", "http://images.example/share/banner.png", "Make It Rain:Wolf Wall Street", completionHandler);
            // FacebookFinish is called right after the post is requested, without waiting for
            // completionHandler to report the outcome.
            Managers.Self.FacebookFinish();
        }
        else
        {
            //登录
            string[] permission = new string[] { "email" };
            FacebookAndroid.loginWithReadPermissions(permission);
        }
    }

    /// <summary>
    /// Callback for the post: it logs the error if one is given, otherwise it logs the result
    /// object.
    /// </summary>
    private void completionHandler(string error, object result)
    {
        if (error != null)
        {
            Debug.LogError(error);
        }
        else
        {
            Prime31.Utils.logObject(result);
        }
    }

    public void BuySuccess_IOS(string value)
    {
        // value is the purchase receipt; the whole check runs asynchronously in the coroutine.
        StartCoroutine(WWWVerification(value));
    }

    private IEnumerator WWWVerification(string value)
    {
        WWW www = new WWW(checkURL);
        yield return www;

        // Retries once a second with a fresh request until checkURL answers without an error.
        while (www.error != null)
        {
            Debug.Log("WWWVerification | Error : " + www.error);
            yield return new WaitForSeconds(1f);
            www = new WWW(checkURL);
            yield return www;
        }
        string requestURL = string.Empty;
        string result = www.text;
        // A body of 1 selects the production verification URL; any other integer selects the test
        // URL.
        if (int.Parse(result) == 1)
        {
            Debug.LogWarning("正式");
            requestURL = iosVerificationURL;
        }
        else
        {
            Debug.LogWarning("测试");
            requestURL = iosVerificationURL_Test;
        }

        WWWForm mForm = new WWWForm();
        mForm.AddField("receipt", value);
        // The sandbox field is always "0", whichever URL was chosen above.
        mForm.AddField("sandbox", "0");
        www = new WWW(requestURL, mForm);
        yield return www;

        // The receipt post is retried once a second, with the same form, until it succeeds.
        while (www.error != null)
        {
            Debug.Log("WWWVerification | Error : " + www.error);
            yield return new WaitForSeconds(1f);
            www = new WWW(requestURL, mForm);
            yield return www;
        }

        result = www.text;
        // A body of 1 means the receipt passed. WJSystem.BuyId is read only now, after both round
        // trips, so it carries whatever value it holds when the reply arrives.
        if (int.Parse(result) == 1)
        {
            //表示成功
            Managers.Self.BuyMoneySuccess(WJSystem.BuyId);
            Debug.LogWarning("验证成功");
        }
        else
        {
            Debug.LogWarning("验证失败!");
        }
    }
}
