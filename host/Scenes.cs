// The two scenes, built as Unity would load them from the scene files: the objects, their components and the inspector values.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Start registers Build as the level builder, so any later Application.LoadLevel comes back to
/// Build. It also registers Prefabs.Build for prefabs, then builds "First". That scene's First
/// component loads "Main", which lands in BuildMain. Fields are filled by hand here, so any field
/// left unset keeps its default.
/// </summary>
public static class Scenes
{
    // the files FileDataInit reads: "<file>,<keyField>"
    public static readonly string[] txtNames = new string[] { "sounds,id", "shop,id", "visit,id", "sell,id", "exp,id", "props,id", "tasks,id", "texts,id" };

    // a fresh start: the engine emptied, the loader scene built
    public static void Start()
    {
        Engine.Reset();
        ObjectManagers.Clear();
        Application.levelBuilder = Build;
        Resources.prefabBuilder = Prefabs.Build;
        Build("First");
    }

    public static void Build(string name)
    {
        Engine.BeginScene();
        // Any name other than "First" builds the main scene.
        if (name == "First")
        {
            BuildFirst();
        }
        else
        {
            BuildMain();
        }
        Engine.EndScene();
    }

    /// <summary>
    /// Sets the parent before the position, so pos is an offset from the parent, or a world
    /// position for a root object. For T Transform it returns the object's own Transform, which
    /// every GameObject already has and cannot gain twice; any other T is added.
    /// </summary>
    private static T Add<T>(string name, Transform parent, Vector3 pos) where T : Component
    {
        GameObject obj = new GameObject(name);
        if (parent != null)
        {
            obj.transform.parent = parent;
        }
        obj.transform.localPosition = pos;
        return typeof(T) == typeof(Transform) ? (T)(Component)obj.transform : obj.AddComponent<T>();
    }

    /// <summary>
    /// The collider size is the clickable area, and the tag goes on its object, e.g. 2000 by 960
    /// tagged "Drag" for panel_BG.
    /// </summary>
    private static BoxCollider AddCollider(string name, Transform parent, Vector3 pos, Vector3 size, string tag)
    {
        BoxCollider box = Add<BoxCollider>(name, parent, pos);
        box.size = size;
        box.gameObject.tag = tag;
        return box;
    }

    private static void BuildFirst()
    {
        // The six modeCount values, potTotalCount and attackModeMaxCount are the counts
        // First.InitData registers with WJData for each ShopMode, "PotItem" and "AttackItem".
        WJManagers wj = Add<WJManagers>("WJManagers", null, Vector3.zero);
        wj.maxPlayerLevel = 20;
        wj.maxTipsPlayerLevel = 5;
        wj.attackModeMaxCount = 3;
        wj.modeCount_One = 2;
        wj.modeCount_Two = 4;
        wj.modeCount_Three = 3;
        wj.modeCount_Four = 2;
        wj.modeCount_Five = 4;
        wj.modeCount_Six = 2;
        wj.moneyItemCount = 3;
        wj.potTotalCount = 12;
        wj.attackHumanTotalCount = 3;
        wj.visitMaxIndex = 13;
        wj.normalVisitMaxIndex = 2;
        wj.specialVisitMaxIndex = 2;
        wj.sellMaxIndex = 10;
        wj.sellTypeMaxIndex = 3;
        // The first Url call opens the listener; the next two reuse its port, so the three
        // addresses differ only in path.
        wj.checkURL = ReceiptServer.Url("check");
        wj.iosVerificationURL = ReceiptServer.Url("verify");
        wj.iosVerificationURL_Test = ReceiptServer.Url("verifyTest");
        // One entry for every ClipName value, each lasting one second.
        wj.allAnimClipInfoList = new List<AnimClipInfo>();
        foreach (ClipName clip in Enum.GetValues(typeof(ClipName)))
        {
            wj.allAnimClipInfoList.Add(new AnimClipInfo { clipName = clip, duration = 1f });
        }

        // First waits on this component's IsInitFinish before it leaves the loader scene.
        Add<FileDataInit>("FileDataInit", null, Vector3.zero).txtNames = txtNames;
        Add<ObjectPools>("ObjectPools", null, Vector3.zero);
        WJMusics musics = Add<WJMusics>("WJMusics", null, Vector3.zero);
        musics.endSoundIndex = 43;
        musics.volume = 1f;
        musics.mainSource = Add<AudioSource>("mainSource", musics.transform, Vector3.zero);
        musics.mWJSource = Add<WJSource>("WJSource", musics.transform, Vector3.zero);
        musics.mWJSource.audioSource = musics.mWJSource.gameObject.AddComponent<AudioSource>();
        musics.mWJSource.gameObject.SetActive(false);
        // First comes after WJManagers and FileDataInit, which its InitData reads through
        // WJManagers.Self and FileDataInit.self.
        Add<WJBilling>("WJBilling", null, Vector3.zero);
        Add<First>("First", null, Vector3.zero);
    }

    private static void BuildMain()
    {
        Camera camera = Add<Camera>("Camera", null, Vector3.zero);
        // An orthographic size is half the view height, so 480 shows 960 units top to bottom, the
        // height of panel_BG's collider.
        camera.orthographicSize = 480f;
        Transform uiRoot = Add<UIRoot>("UI Root", null, Vector3.zero).transform;
        uiRoot.gameObject.AddComponent<ScreenAutoScale>();

        Managers managers = Add<Managers>("Managers", uiRoot, Vector3.zero);
        managers.mainCamera = camera;
        managers.uiCamera = camera;
        // The background sits 10 units farther along z than the front panel.
        managers.panel_BG = AddCollider("panel_BG", uiRoot, new Vector3(0, 0, 10f), new Vector3(2000f, 960f, 0), "Drag").transform;
        managers.panel_Front = Add<Transform>("panel_Front", uiRoot, Vector3.zero);
        managers.mWJTweenPosition_Panel_BG = managers.panel_BG.gameObject.AddComponent<WJTweenPosition>();
        managers.mWJTweenPosition_Panel_Front = managers.panel_Front.gameObject.AddComponent<WJTweenPosition>();
        managers.leftPoint = Add<Transform>("leftPoint", managers.panel_Front, new Vector3(-600f, 0, 0));
        managers.rightPoint = Add<Transform>("rightPoint", managers.panel_Front, new Vector3(600f, 0, 0));
        // where the visitors walk in, beside rightPoint (Managers places it)
        managers.rightSidePoint = Add<Transform>("rightSidePoint", managers.panel_Front, Vector3.zero);
        // the desk, the safe and the computer in the first view (panel_Front starts at x 1240)
        managers.deskTrans = AddCollider("Desk", managers.panel_Front, new Vector3(-1000f, -300f, 0), new Vector3(200f, 100f, 0), "Desk").transform;
        managers.obj_Wupin_02 = Add<Transform>("obj_Wupin_02", managers.panel_Front, new Vector3(-700f, -300f, 0)).gameObject;
        AddCollider("SafeBox", managers.obj_Wupin_02.transform, new Vector3(0, 0, -1f), new Vector3(150f, 150f, 0), "Untagged");
        managers.obj_Wupin_05 = Add<Transform>("obj_Wupin_05", managers.panel_Front, new Vector3(-1300f, -300f, 0)).gameObject;
        AddCollider("Computer", managers.obj_Wupin_05.transform, new Vector3(0, 0, -1f), new Vector3(150f, 150f, 0), "Untagged");
        // Two visitor slots under Managers, 100 units apart in y; a visitor keeps its slot's y and
        // z and moves only in x.
        managers.visitItemPointArray = new Transform[]
        {
            Add<Transform>("visitItemPoint_0", managers.transform, new Vector3(0, -100f, 0)),
            Add<Transform>("visitItemPoint_1", managers.transform, new Vector3(0, -200f, 0)),
        };
        managers.delayFrameCount = 10;
        // Set to destroyed components, as None makes them, rather than to C# null.
        managers.tempEffect_Vinly_Select = None<Effect_Vinly_Select>();
        managers.tempEffect_Seed_Buy = None<Effect_Seed_Buy>();
        // Each panel builder returns its panel already inactive; the comics panel is made inactive
        // here.
        managers.mSellPanel = BuildSellPanel(uiRoot);
        managers.mUpgradePanel = BuildUpgradePanel(uiRoot);
        managers.mStoryPanel = BuildStoryPanel(uiRoot);
        managers.mComicsPanel = Add<ComicsPanel>("ComicsPanel", uiRoot, Vector3.zero);
        managers.mComicsPanel.gameObject.SetActive(false);
        // Every name must be a public field of Managers: Parts looks the field up by name, and an
        // unknown name leaves it null, so SetValue throws.
        Hidden(managers, uiRoot, "taskPanel", "setPanel", "panel_BuyMoney", "panel_Middle_Note", "obj_Warning", "anim_Wupin_03", "panel_One", "panel_Two", "panel_Three", "panel_Four", "panel_Five", "panel_Six", "panel_lock_Vinly");

        // the language switch over the UI root, and labels that take their text from texts.json
        WJLanguage language = Add<WJLanguage>("WJLanguage", uiRoot, Vector3.zero);
        language.root = uiRoot.gameObject;
        // One dontTouch object, made under Managers, is shared by WJLanguage and Managers.
        language.dontTouch = managers.dontTouch = Add<Transform>("dontTouch", managers.transform, Vector3.zero).gameObject;
        TextLabel("label_Title_Shop", managers.transform, TextID.Title_Shop);
        TextLabel("label_Title_Attack", managers.transform, TextID.Title_Attack);
        // These parents are filled by the Hidden call above; moved before it, these lines would
        // read null fields.
        TextLabel("label_Title", managers.taskPanel.transform, TextID.Title_Task);
        TextLabel("label_Ok", managers.taskPanel.transform, TextID.Button_Ok);
        TextLabel("label_Title", managers.setPanel.transform, TextID.Title_Set);
        TextLabel("label_Sound", managers.setPanel.transform, TextID.Label_Sound);
        TextLabel("label_Title", managers.panel_BuyMoney.transform, TextID.Title_BuyMoney);
        TextLabel("label_Back", managers.panel_BuyMoney.transform, TextID.Button_Back);
    }

    private static void TextLabel(string name, Transform parent, TextID id)
    {
        Add<UILabel>(name, parent, Vector3.zero).gameObject.AddComponent<LanguageSetting>().textId = id;
    }

    // a reference left empty (None) in the scene file
    private static T None<T>() where T : Component
    {
        // The component is made, deactivated and passed to Destroy, so the field holds a destroyed
        // object, the way a reference left as None reads.
        T missing = Add<T>("None", null, Vector3.zero);
        missing.gameObject.SetActive(false);
        UnityEngine.Object.Destroy(missing.gameObject);
        return missing;
    }

    private static SellPanel BuildSellPanel(Transform uiRoot)
    {
        SellPanel panel = Add<SellPanel>("SellPanel", uiRoot, Vector3.zero);
        // each visitor's buttons inside its own panel; the dance panel and the alien's window start closed
        Transform normal = Parts(panel, panel.transform, "panel_Normal");
        panel.button_BuyProp = AddCollider("button_BuyProp", normal, Vector3.zero, new Vector3(100f, 50f, 0), "Untagged").gameObject;
        Parts(panel, panel.button_BuyProp.transform, "icon_Prop", "label_Prop");
        Parts(panel, normal, "button_Sell", "button_Sell_Smoke_One", "button_Sell_Smoke_Two", "icon_Weed");
        Transform robber = Parts(panel, panel.transform, "panel_Robber");
        Parts(panel, robber, "button_Shoot");
        Parts(panel, Parts(panel, robber, "button_Pay_Robber"), "label_Pay_Robber");
        Parts(panel, Parts(panel, Parts(panel, panel.transform, "panel_Police"), "button_Pay_Police"), "label_Pay_Police");
        Parts(panel, Parts(panel, panel.transform, "panel_Alien"), "button_Pay_Alien");
        Transform window = Parts(panel, panel.transform, "alienWindow");
        Parts(panel, window, "label_CurLevel", "label_CurExp", "level_Progress", "label_BuyInfo_Alien");
        // Deactivated after its children are made; they keep their own active flag and show again
        // with the window.
        window.gameObject.SetActive(false);
        Transform dance = Parts(panel, panel.transform, "panel_Dance");
        Parts(panel, dance, "icon_Body", "icon_Body_Progress", "label_Info_Dance", "mWJDialog_Dance");
        Parts(panel, Parts(panel, dance, "button_PayMoney"), "label_Pay_Dance");
        dance.gameObject.SetActive(false);
        // The whole panel starts closed, with panel_Normal, panel_Robber, panel_Police and
        // panel_Alien still active inside it.
        panel.gameObject.SetActive(false);
        return panel;
    }

    // objects under parent, each set in the owner's field of its name; the last one returned
    private static Transform Parts(Component owner, Transform parent, params string[] names)
    {
        // Returns null for no names. For "icon_Prop" it makes that object under parent and stores
        // it in the field of that name, as the GameObject or as a new component of the field's
        // type.
        Transform last = null;
        foreach (string name in names)
        {
            // GetField finds only public fields; a missing one gives null, and SetValue throws
            // after the object is already made.
            System.Reflection.FieldInfo field = owner.GetType().GetField(name);
            last = Add<Transform>(name, parent, Vector3.zero);
            field.SetValue(owner, field.FieldType == typeof(GameObject) ? (object)last.gameObject : last.gameObject.AddComponent(field.FieldType));
        }
        return last;
    }

    // objects the scene holds closed at the start
    private static void Hidden(Component owner, Transform parent, params string[] names)
    {
        foreach (string name in names)
        {
            // Each name goes through Parts alone, so every named object, not just the last, is
            // deactivated.
            Parts(owner, parent, name).gameObject.SetActive(false);
        }
    }

    private static UpgradePanel BuildUpgradePanel(Transform uiRoot)
    {
        UpgradePanel panel = Add<UpgradePanel>("UpgradePanel", uiRoot, Vector3.zero);
        // Only the label's colour tween is switched to Type.Label; the title's and the icon's keep
        // the default type.
        panel.mWJTweenColor_Title = Add<UISprite>("title", panel.transform, Vector3.zero).gameObject.AddComponent<WJTweenColor>();
        panel.label_Upgrade = Add<UILabel>("label_Upgrade", panel.transform, Vector3.zero);
        panel.mWJTweenColor_Label_Upgrade = panel.label_Upgrade.gameObject.AddComponent<WJTweenColor>();
        panel.mWJTweenColor_Label_Upgrade.type = WJTweenColor.Type.Label;
        panel.icon_Upgrade = Add<UISprite>("icon_Upgrade", panel.transform, Vector3.zero);
        panel.mWJTweenColor_Icon_Upgrade = panel.icon_Upgrade.gameObject.AddComponent<WJTweenColor>();
        panel.gameObject.SetActive(false);
        return panel;
    }

    // three parts of text, then the stage with its frames, two texts, the background moving off and the camera zooming
    private static StoryPanel BuildStoryPanel(Transform uiRoot)
    {
        StoryPanel panel = Add<StoryPanel>("StoryPanel", uiRoot, Vector3.zero);
        panel.mAnimItemList_Part1 = new List<AnimItem> { StoryText("label_Part1", panel.transform) };
        panel.mAnimItemList_Part2 = new List<AnimItem> { StoryText("label_Part2", panel.transform) };
        panel.mAnimItemList_Part3 = new List<AnimItem> { StoryText("label_Part3", panel.transform) };
        panel.mAnimItem_Part4_Text_0 = StoryText("label_Part4_0", panel.transform);
        panel.mAnimItem_Part4_Text_1 = StoryText("label_Part4_1", panel.transform);
        // The scale tween goes from 1 to 1.2 in x and y, and z stays 1.
        AfterAnimItem after = panel.mAnimItem_Part4_Text_1.gameObject.AddComponent<AfterAnimItem>();
        after.mWJTweener = panel.mAnimItem_Part4_Text_1.gameObject.AddComponent<WJTweenScale>();
        after.mWJTweener.fromValue = Vector3.one;
        after.mWJTweener.toValue = new Vector3(1.2f, 1.2f, 1f);
        panel.obj_BG_Part4 = Add<Transform>("obj_BG_Part4", panel.transform, Vector3.zero).gameObject;
        // BG_1 tweens from -320 to -960 and BG_2 from 320 to 960 (x times 3), so the two move
        // apart.
        panel.mAnimItem_Part4_BG_1 = StoryBackground("BG_1", panel.obj_BG_Part4.transform, -320f);
        panel.mAnimItem_Part4_BG_2 = StoryBackground("BG_2", panel.obj_BG_Part4.transform, 320f);
        panel.mStoryAnim_Part4 = Add<StoryAnim>("mStoryAnim_Part4", panel.obj_BG_Part4.transform, Vector3.zero);
        panel.mStoryAnim_Part4.name_0 = "Stage_0";
        panel.mStoryAnim_Part4.name_1 = "Stage_1";
        // Two play times of 0.3 seconds, beside the two names.
        panel.mStoryAnim_Part4.playTimeList = new List<float> { 0.3f, 0.3f };
        panel.mWJTweenCameraOrthographicSize_Part4 = Add<WJTweenCameraOrthographicSize>("storyCamera", panel.transform, Vector3.zero);
        // the stage's own camera, at size 1 (StoryPanel.Button_Ok puts it back there), zooming out
        panel.mWJTweenCameraOrthographicSize_Part4.mCamera = panel.mWJTweenCameraOrthographicSize_Part4.gameObject.AddComponent<Camera>();
        panel.mWJTweenCameraOrthographicSize_Part4.mCamera.orthographicSize = 1f;
        panel.mWJTweenCameraOrthographicSize_Part4.fromSize = 1f;
        panel.mWJTweenCameraOrthographicSize_Part4.toSize = 1.5f;
        // the buttons start hidden: the story shows each in its turn
        Hidden(panel, panel.transform, "button_SpeedUp", "button_Next", "button_Ok");
        panel.obj_BG_Part4.SetActive(false);
        panel.gameObject.SetActive(false);
        return panel;
    }

    /// <summary>
    /// The text shows the object's own name, uses a Label colour tween with the Alpha action, and
    /// starts inactive.
    /// </summary>
    private static AnimItem StoryText(string name, Transform parent)
    {
        AnimItem item = Add<AnimItem>(name, parent, Vector3.zero);
        item.gameObject.AddComponent<UILabel>().text = name;
        item.gameObject.AddComponent<WJTweenColor>().type = WJTweenColor.Type.Label;
        item.mAnimActionType = AnimActionType.Alpha;
        item.gameObject.SetActive(false);
        return item;
    }

    private static AnimItem StoryBackground(string name, Transform parent, float x)
    {
        AnimItem item = Add<AnimItem>(name, parent, new Vector3(x, 0, 0));
        // The sprite is "Story_" plus the name, e.g. "Story_BG_1".
        item.gameObject.AddComponent<UISprite>().spriteName = "Story_" + name;
        WJTweenPosition tween = item.gameObject.AddComponent<WJTweenPosition>();
        tween.fromValue = new Vector3(x, 0, 0);
        tween.toValue = new Vector3(x * 3f, 0, 0);
        item.mAnimActionType = AnimActionType.Position;
        return item;
    }
}
