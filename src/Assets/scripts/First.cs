/*
 * A loader that outlives the scene change. Awake stores the instance and keeps its object across
 * loads. Start runs InitData, which registers the save keys, reads the save, starts FileDataInit
 * and checks IsInitFinish once per frame until it is true, then loads "Main".
 */
using UnityEngine;
using System.Collections;

//加载场景: 注册存档的键, 读取配置, 然后进入主场景
public class First : MonoBehaviour
{
    private static First self;
    public static First Self
    {
        get { return self; }
    }

    private void Awake()
    {
        self = this;
        DontDestroyOnLoad(this.gameObject);
    }

    private void Start()
    {
        StartCoroutine(InitData());
    }

    private IEnumerator InitData()
    {
        //存档的键
        WJData.Init();
        WJData.AddDataKey(ShopMode.Watering, 1, WJManagers.Self.modeCount_One);
        WJData.AddDataKey(ShopMode.Seed, 1, WJManagers.Self.modeCount_Two);
        WJData.AddDataKey(ShopMode.Pot, 1, WJManagers.Self.modeCount_Three);
        WJData.AddDataKey(ShopMode.Ferts, 1, WJManagers.Self.modeCount_Four);
        WJData.AddDataKey(ShopMode.Customize, 1, WJManagers.Self.modeCount_Five);
        WJData.AddDataKey(ShopMode.Vinly, 1, WJManagers.Self.modeCount_Six);
        WJData.AddDataKey("Wupin", WJManagers.Self.wupinTotalCount);
        WJData.AddDataKey("PotItem", 0, WJManagers.Self.potTotalCount);
        WJData.AddDataKey("AttackItem", 0, WJManagers.Self.attackModeMaxCount);
        WJData.AddDataKeyEx("R1", 1, WJManagers.Self.maxCount_Task0);
        WJData.AddDataKeyEx("T1", 1, WJManagers.Self.maxCount_Task1);
        // ReadData comes after every key above is registered.
        WJData.ReadData();

        //配置文件
        FileDataInit.self.InitConfigInfo();
        while (!FileDataInit.self.IsInitFinish)
        {
            yield return null;
        }

        Application.LoadLevel("Main");
    }

    //主场景初始化完成后移除加载界面
    public void Destroy()
    {
        // self is cleared first, so Self returns null once the loader is gone.
        self = null;
        Destroy(this.gameObject);
    }
}
