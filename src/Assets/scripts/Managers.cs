/*
 * Runs the main scene of a grow-and-sell game from one singleton MonoBehaviour. It lays out the
 * scrolling room, pots, shop, purchase, attack and visitor panels for the current screen shape,
 * then handles touches and runs timers every frame. Awake sets the static instance and creates the
 * collections, Start launches the InitData coroutine, and InitData reads JSON entries through
 * Config.GetString and saved values through WJData before it unblocks touch, so public members
 * expect InitData to have finished. Money and the four weed stocks are each split between
 * "total..." keys, which dropping the desk on the safe moves into "safe..." keys; spending drains
 * the total part first, labels show the sum, and desk icons show only the total part. Purchases,
 * record use and stock changes report to TaskTrace, which advances two chained task slots. Scratch
 * fields such as tempCount, tempData and tempJdItem are shared by many methods and hold meaningful
 * values only right after the call that set them.
 */
using System;
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// The scene wires its components through the public fields below. Awake must run before any other
/// object uses Self, and nearly every public method reads state that InitData builds: pots, shop
/// items, water indicators, sell tables and visitor slots.
/// </summary>
public class Managers : MonoBehaviour
{
    /* ====================================================================================================================== */

    //默认屏幕比率
    private const float DEFAULTSCREENRATE = 1.5f;
    //单例
    private static Managers self;
    /// <summary>
    /// Static accessor for the instance assigned in Awake. It is null until that Awake has run, and
    /// a second Managers waking later would replace the first.
    /// </summary>
    public static Managers Self {
        get { return self; }
    }

    /* ====================================================================================================================== */

    //滑动的总长度
    public float slideTotalLength = 2000f;

    //BorderWidth
    public float borderWidth = 5f;
    //自动滑动的时间
    [Range(0.1f, 10f)]
    public float autoMoveDuration = 2f;
    //移动商店的时间
    [Range(0.1f, 5f)]
    public float moveShopDuration = 0.5f;
    //X轴滑动因子
    [Range(0.05f, 5f)]
    public float speedFactorX = 1f;

    //泡泡的高度
    [Range(-500f, 500f)]
    public float potY = -110f;

    //左边界
    [Range(0f, 1000f)]
    public float leftBorder = 640f;
    //右边界
    [Range(0f, 1000f)]
    public float rightBorder = 640f;
    //Top高度
    [Range(0f, 1000f)]
    public float topHeight_Shop = 200f;
    //Bottom高度
    [Range(0f, 1000f)]
    public float bottomHeight_Shop = 200f;
    //商店Item缩放的Y轴距离
    [Range(0f, 1000f)]
    public float shopItemScaleY = 200f;
    //商店Item的Y轴间距
    [Range(0f, 1000f)]
    public float shopSpaceY = 200f;
    //商店分类间距
    [Range(0f, 1000f)]
    public float shopBtnSpaceY = 200f;
    //商店UI的Attack按钮引发的滑动间距
    [Range(0f, 1000f)]
    public float attackSpaceY = 160f;
    //左侧Area提示项间距
    [Range(0f, 1000f)]
    public float leftAreaSpaceY = 150f;

    //Money_Item的X轴间隔
    [Range(0f, 1000f)]
    public float moneyItemSpaceX = 200f;
    //Money_Item的Y轴间隔
    [Range(0f, 1000f)]
    public float moneyItemSpaceY = 300f;

    //Visit顾客移动的起始点
    [Range(-1000f, 1000f)]
    public float visitItemFromX = 300f;
    //Visit顾客移动的终结点
    [Range(-1000f, 1000f)]
    public float visitItemToX = 0f;

    //延迟加载的帧数
    [Range(1, 20)]
    public int delayFrameCount = 10;

    //是否显示视野
    public bool isShowViewPort = true;
    //是否显示有效区域
    public bool isShowFrontRange = true;

    /* ====================================================================================================================== */

    //Panel_BG
    public GameObject taskPanel;
    /// <summary>
    /// setPanel is opened by Button_Set and closed by Button_Close_Set or Button_Anim_Story.
    /// </summary>
    public GameObject setPanel;
    /// <summary>
    /// Prop objects are shown by CheckoutPropIsBuy when WJData holds 1 under the matching
    /// "Wupin_NN" id. No field exists for index 04, and InitData's prop loop skips that index.
    /// </summary>
    public GameObject obj_Wupin_01;
    public GameObject obj_Wupin_02;
    public GameObject obj_Wupin_03;
    public GameObject obj_Wupin_05;
    public GameObject obj_Wupin_06;
    public GameObject obj_Wupin_07;
    public GameObject obj_Wupin_08;
    public GameObject obj_Wupin_09;
    /// <summary>
    /// Room customization objects are shown by CheckoutCustomize. Owning 001, 002 or 003 also hides
    /// obj_Floor, obj_Window or obj_Wall, in that order.
    /// </summary>
    public GameObject obj_Customize_001;
    public GameObject obj_Customize_002;
    public GameObject obj_Customize_003;
    public GameObject obj_Customize_004;
    /// <summary>
    /// obj_Warning is shown whenever a robber, police or alien visit starts. In this class only the
    /// public HideWarning hides it again.
    /// </summary>
    public GameObject obj_Warning;
    /// <summary>
    /// anim_Wupin_03 is active while a record plays. Update turns it on when a record is dropped on
    /// the Computer collider, and turns it off when duration_Play_Vinly has elapsed.
    /// </summary>
    public GameObject anim_Wupin_03;
    public GameObject obj_Floor;
    public GameObject obj_Wall;
    public GameObject obj_Window;

    /// <summary>
    /// dontTouch is the touch gate. CloseUITouch activates it and OpenUITouch deactivates it, and
    /// the pair brackets setup, the scroll buttons, and the shop and attack slides.
    /// </summary>
    public GameObject dontTouch;

    //Panel_Front
    public GameObject panel_One;
    /// <summary>
    /// There is one shop category panel per ShopMode, in the order Watering, Seed, Pot, Ferts,
    /// Customize, Vinly. Each panel is the parent InitData gives to that category's ShopItems, and
    /// ShowShop or ShowShopItem activates it.
    /// </summary>
    public GameObject panel_Two;
    public GameObject panel_Three;
    public GameObject panel_Four;
    public GameObject panel_Five;
    public GameObject panel_Six;

    /// <summary>
    /// Shown instead of panel_Six when the Vinly category opens while WJData "Wupin_05" is not 1.
    /// </summary>
    public GameObject panel_lock_Vinly;

    public GameObject panel_Middle_Note;

    /// <summary>
    /// Parent of the MoneyItems built in InitData. Button_BuyMoney opens it, including when a shop
    /// purchase finds too little money.
    /// </summary>
    public GameObject panel_BuyMoney;

    /* ====================================================================================================================== */

    //主相机和副相机
    public Camera mainCamera;
    /// <summary>
    /// uiCamera casts the ray for the scroll "Drag" collider and converts drag positions.
    /// mainCamera serves the desk drag, the record drag and their drop raycasts.
    /// </summary>
    public Camera uiCamera;

    //IdleObj的父节点
    public Transform idleObjParentTrans;

    /// <summary>
    /// panel_BG moves by the finger's travel times moveFactor, while panel_Front follows the finger
    /// one to one. Their local X positions are kept between min/maxPosX_BG and min/maxPosX_Front.
    /// </summary>
    public Transform panel_BG;
    public Transform panel_Front;
    /// <summary>
    /// leftPoint and rightPoint bound the pot row. InitData spaces the pots evenly between them and
    /// adds leftBorder and rightBorder to get the front panel's scroll range.
    /// </summary>
    public Transform leftPoint;
    public Transform rightPoint;
    /// <summary>
    /// The border points are moved by OnDrawGizmos in the editor and are used only to size the red
    /// front-range gizmo.
    /// </summary>
    public Transform leftBorderPoint;
    public Transform rightBorderPoint;
    /// <summary>
    /// InitData places this point half a viewport beyond the right border, and every VisitItem is
    /// parented to it.
    /// </summary>
    public Transform rightSidePoint;
    /// <summary>
    /// Clip panel transforms for the shop and attack lists. InitData centers both vertically
    /// between topHeight_Shop and bottomHeight_Shop.
    /// </summary>
    public Transform clipPanelTrans;
    public Transform clipPanelTrans_Attack;
    public Transform shopEffectParentTrans;
    public Transform shopEffectPoint;
    /// <summary>
    /// leftAreaTrans holds the Effect_UI_Water indicators, stacked downward from
    /// leftAreaBeginPoint. leftAreaArraw marks the water that UseWater consumes first.
    /// </summary>
    public Transform leftAreaTrans;
    public Transform leftAreaBeginPoint;
    public Transform leftAreaArraw;
    /// <summary>
    /// InitData sets these one viewport height below their parent's origin, so the shop and attack
    /// screens start out of view until their tweens raise them.
    /// </summary>
    public Transform bottom_Shop;
    public Transform bottom_Attack;
    public Transform button_One;
    public Transform button_Two;
    public Transform button_Three;
    public Transform button_Four;
    public Transform button_Five;
    public Transform button_Six;
    /// <summary>
    /// deskTrans is dragged by touch in Update. Its local position at the end of InitData is kept
    /// in originPos_Desk and restored after every drop that does not empty it into the safe.
    /// </summary>
    public Transform deskTrans;
    /// <summary>
    /// Anchors for the record player. The selection effect appears at obj_Wupin_05_ShowPoint, the
    /// buy prompt at obj_Wupin_05_Point under obj_Wupin_05_Panel, and a dragged record under
    /// obj_Wupin_05_DragPoint.
    /// </summary>
    public Transform obj_Wupin_05_Panel;
    public Transform obj_Wupin_05_Point;
    public Transform obj_Wupin_05_ShowPoint;
    public Transform obj_Wupin_05_DragPoint;
    /// <summary>
    /// Parent for purchase, task and attack notes. Effects placed here use offsets such as
    /// Vector3.zero or Vector3.down * 150.
    /// </summary>
    public Transform effectParent_BuyMoney;

    /// <summary>
    /// InitData creates one VisitItem per point, taking that point's Y and Z. On tall screens it
    /// respaces the buttons in shopBtnArray.
    /// </summary>
    public Transform[] visitItemPointArray;
    public Transform[] shopBtnArray;

    /// <summary>
    /// RefreshData sets this sprite's fillAmount to the current experience divided by the
    /// experience needed for the next level.
    /// </summary>
    public UISprite levelSprite;

    //WJTweenPosition组件
    public WJTweenPosition mWJTweenPosition_Panel_BG;
    /// <summary>
    /// Tweens for the two scrolling panels, the shop slide and the attack slide. A new drag stops
    /// the two scroll tweens so the finger takes over.
    /// </summary>
    public WJTweenPosition mWJTweenPosition_Panel_Front;
    public WJTweenPosition mWJTweenPosition_Shop;
    public WJTweenPosition mWJTweenPosition_Attack;

    /// <summary>
    /// InitData widens each clipRange by (viewportPixelWidth - 640) and gives it a height of
    /// relativeClipY. ShowShopItem resets the shop clip's offset when the category changes.
    /// </summary>
    public UIPanel clipPanel;
    public UIPanel clipPanel_Attack;

    /// <summary>
    /// Each task slot shows on two underline widgets, a plain one and a _Main one, which always get
    /// the same text. IsShowUnderLine marks a completed task until Button_Ok_Task clears it.
    /// </summary>
    public WJUnderLine mWJUnderLine_Top;
    public WJUnderLine mWJUnderLine_Bottom;

    public WJUnderLine mWJUnderLine_Top_Main;
    public WJUnderLine mWJUnderLine_Bottom_Main;

    /// <summary>
    /// Sub-panels driven from here: SellPanel for visitor trades, ComicsPanel for attack results,
    /// UpgradePanel on level-up and StoryPanel from Button_Anim_Story.
    /// </summary>
    public SellPanel mSellPanel;
    public ComicsPanel mComicsPanel;
    public UpgradePanel mUpgradePanel;
    public StoryPanel mStoryPanel;

    /// <summary>
    /// InitData stretches these backgrounds by the viewport's difference from a 640 x 960 layout.
    /// </summary>
    public UISprite shop_Bg1;
    public UISprite shop_Bg2;
    public UISprite attack_Bg1;
    public UISprite attack_Bg2;
    /// <summary>
    /// Category button sprites. Their names end in "_N" for the shown category and "_P" otherwise,
    /// and ShowShop and ShowShopItem switch between the two.
    /// </summary>
    public UISprite sprite_button_One;
    public UISprite sprite_button_Two;
    public UISprite sprite_button_Three;
    public UISprite sprite_button_Four;
    public UISprite sprite_button_Five;
    public UISprite sprite_button_Six;
    /// <summary>
    /// Desk icons. CheckoutMoneyAndWeedShowIcon gives each one a stage sprite based on the desk
    /// amount and hides it at zero. icon_SafeBox changes sprite while the desk is dragged over the
    /// safe.
    /// </summary>
    public UISprite icon_Money;
    public UISprite icon_Weed1;
    public UISprite icon_Weed2;
    public UISprite icon_Weed3;
    public UISprite icon_Weed4;
    public UISprite icon_SafeBox;
    public UISprite icon_Sound;

    /// <summary>
    /// The totals shown add the desk and safe amounts. label_TotalMoney_Shop copies
    /// label_TotalMoney.
    /// </summary>
    public UILabel label_TotalMoney;
    public UILabel label_TotalMoney_Shop;
    public UILabel label_TotalWeed1;
    public UILabel label_TotalWeed2;
    public UILabel label_TotalWeed3;
    public UILabel label_TotalWeed4;
    public UILabel label_CurExp;
    public UILabel label_CurLevel;
    /// <summary>
    /// label_Count_Attack shows attempts as "left/limit", and label_Time_Attack shows the countdown
    /// to the next one. CheckoutAttackTimes clears both when no attack slot is left open.
    /// </summary>
    public UILabel label_Middle_Note;
    public UILabel label_Count_Attack;
    public UILabel label_Time_Attack;

    /* ====================================================================================================================== */

    private Dictionary<ShopMode, List<ShopItem>> mShopItemDic;

    /// <summary>
    /// Out-variable for mShopItemDic lookups. It refers to the list of whichever category was
    /// looked up last.
    /// </summary>
    private List<ShopItem> tempShopItemList;

    /// <summary>
    /// Pots in slot order from left to right. The first totalPotCount are opened at start, and
    /// CheckoutEmptyPotItem picks the first one whose PotId is "None".
    /// </summary>
    private List<PotItem> mPotItemList;

    /// <summary>
    /// Money purchase items in index order, with ids "buy_" + GetOXIndex(i).
    /// </summary>
    private List<MoneyItem> mMoneyItemList;

    /// <summary>
    /// Size of the virtual viewport in UI units. Either the width is fixed at 640 or the height at
    /// 960, and the other side scales with the screen's shape (see InitData).
    /// </summary>
    private float viewportPixelWidth;

    private float viewportPixelHeight;

    /// <summary>
    /// Limits for panel_BG's local X, symmetric about 0: max = (slideTotalLength -
    /// viewportPixelWidth) / 2 - borderWidth, and min = -max.
    /// </summary>
    private float minPosX_BG;
    private float maxPosX_BG;

    /// <summary>
    /// Limits for panel_Front's local X: min = -|rightPoint.x + rightBorder| and max = |leftPoint.x
    /// - leftBorder|. With the pot row straddling the origin, each limit brings one end of the row
    /// plus its border to the origin.
    /// </summary>
    private float minPosX_Front;
    private float maxPosX_Front;

    /// <summary>
    /// Horizontal gap between neighbouring pots: (rightPoint.x - leftPoint.x) / (potTotalCount -
    /// 1).
    /// </summary>
    private float spaceX;

    /// <summary>
    /// True from a touch that began on a "Drag" collider until its release, or until the drag
    /// reaches a scroll limit.
    /// </summary>
    private bool isPress;

    /// <summary>
    /// Set on press and cleared on the first Moved event. That first movement is when an open
    /// record selection effect is removed.
    /// </summary>
    private bool isFirstMove;

    /// <summary>
    /// True when the screen is more than 1.5 times as tall as it is wide. Only then does InitData
    /// respace the shop category buttons.
    /// </summary>
    private bool isLongScreen;

    /// <summary>
    /// Shared by every raycast in Update; each result is read right after its cast.
    /// </summary>
    private Ray ray;

    private RaycastHit hitInfo;

    /// <summary>
    /// World position of the press. During a drag, panel_BG sits at beginPos.x + (movePos.x -
    /// pressPos.x) * moveFactor.
    /// </summary>
    private Vector3 pressPos;

    private Vector3 beginPos;

    private Vector3 movePos;

    private Vector3 upPos;

    private Vector3 offsetPos;

    /// <summary>
    /// Keeps panel_Front at the same X distance from the finger for the whole drag.
    /// </summary>
    private Vector3 offsetPos_Front;

    /// <summary>
    /// Background travel per unit of front travel, computed in InitData so both panels reach their
    /// ends together.
    /// </summary>
    private float moveFactor;

    /// <summary>
    /// Visible height of the shop and attack lists: viewportPixelHeight - topHeight_Shop -
    /// bottomHeight_Shop.
    /// </summary>
    private float relativeClipY;

    /* ====================================================================================================================== */

    private string upgradeExp;

    /// <summary>
    /// Experience so far, kept as text and parsed by AddExp. It mirrors WJData "curExp", and
    /// upgradeExp above holds GetUpgradeExp for the current level.
    /// </summary>
    private string curExp;

    /// <summary>
    /// Shared scratch value that both AddExp and GetItemExp overwrite.
    /// </summary>
    private int tempExp;

    private int tempRandom;

    //自动移动距离
    private float autoMoveDis;
    /// <summary>
    /// Distances a flick adds to the front and background panels, set in CheckoutIsAutoMove.
    /// </summary>
    private float autoMoveDis_BG;

    //当前Move的X轴坐标
    private float curPosX_AutoMove;
    //上一个Move的X轴坐标
    private float perPosX_AutoMove;
    //按下的X轴坐标
    private float pressPosX_AutoMove;
    //弹起的X轴坐标
    private float upPosX_AutoMove;

    //按下的时间
    private float pressTime_AutoMove;
    //弹起的时间
    private float upTime_AutoMove;
    //时间差
    private float tempTime_AutoMove;
    //总距离
    private float totalDistance_AutoMove;

    //滑动方向 0：None 1：Left 2：Right
    private int moveDir;

    /// <summary>
    /// Base experience per action at the current level, cached by GetUpgradeExp and read by
    /// GetItemExp: 1 for Collect, 2 for Smoke0, 3 for Smoke1, 4 for Sell.
    /// </summary>
    private string getExp1;
    private string getExp2;
    private string getExp3;
    private string getExp4;

    private int curPlayerLevel;
    private int tempCurExp;
    private int tempMaxExp;

    /// <summary>
    /// Set by AddExp only when the addition caused a level-up, which is the only case where it
    /// saves WJData at once.
    /// </summary>
    private bool isUpgradeSuccess;

    /* ====================================================================================================================== */

    private bool isShowShop;

    /// <summary>
    /// Category the shop opens on. Button_Shop(ShopMode) and ShowShopItem change it.
    /// </summary>
    private ShopMode curShopMode;

    /// <summary>
    /// Panel and button sprite of the shown category. ShowShop sets both on every call, so
    /// ShowShopItem depends on the shop having been opened at least once.
    /// </summary>
    private GameObject curShopPanelObj;

    /// <summary>
    /// Scratch GameObject shared by ShowShop, CheckoutPropIsBuy, CheckoutCustomize and the InitData
    /// loops.
    /// </summary>
    private GameObject tempObj;

    private Transform curShopTrans;

    private UISprite curShopSprite;

    /* ====================================================================================================================== */

    private Dictionary<PotType, List<string>> allSeedDic;

    /// <summary>
    /// Out-variable for allSeedDic lookups.
    /// </summary>
    private List<string> tempStrList;

    private SeedInfo tempSeedInfo;

    private int tempCount;

    /// <summary>
    /// tempWater is the water value of the last water entry read. selectWater is the water id
    /// UseWater tries first; it is "None" until a water is selected.
    /// </summary>
    private int tempWater;
    private string selectWater = "None";

    /// <summary>
    /// Holds one Effect_UI_Water indicator per plain water id (swapId "None"), keyed by that id;
    /// bundles never get their own entry.
    /// </summary>
    private Dictionary<string, Effect_UI_Water> mWaterDic;

    private Effect_UI_Water tempEffect_UI_Water;

    private string tempData = string.Empty;

    private JsonData tempJdItem;

    /// <summary>
    /// Bundle data from a water entry: swapId is the water the bundle converts into ("None" for
    /// plain water), and swapCount is how many units of it the bundle grants.
    /// </summary>
    private int swapCount;
    private string swapId = string.Empty;

    /// <summary>
    /// Next free row in the left-area column. Each new indicator is placed localIndex *
    /// leftAreaSpaceY below leftAreaBeginPoint, and the index only grows.
    /// </summary>
    private int localIndex;

    /* ====================================================================================================================== */

    private Dictionary<string, string> mFertsDic;

    /// <summary>
    /// Out-variable for mFertsDic, which maps each fertilizer id to itself and serves as the set of
    /// known fertilizer ids.
    /// </summary>
    private string tempValue_Fert = string.Empty;

    private FertInfo tempFertInfo;

    private VinlyInfo tempVinlyInfo;

    /* ====================================================================================================================== */

    [HideInInspector]
    public Effect_Vinly_Select tempEffect_Vinly_Select;

    /// <summary>
    /// Buy prompt that Button_Wupin_05 toggles when no record is owned. tempEffect_Vinly_Select
    /// above is the selection effect shown when one is owned.
    /// </summary>
    public Effect_Seed_Buy tempEffect_Seed_Buy;

    /// <summary>
    /// Record effect that follows the finger while isPress_Vinly is true. DragVinly creates it and
    /// the drop recycles it.
    /// </summary>
    private Effect_Vinly_Drag tempEffect_Vinly_Drag;

    private bool isPress_Vinly;

    /// <summary>
    /// Offset from the finger to the dragged record, so the record keeps the point where it was
    /// grabbed.
    /// </summary>
    private Vector3 offsetPos_Vinly;

    //强制播放
    private bool isPlay_Vinly;

    //当前播放的时间
    private float curTime_Play_Vinly;

    /// <summary>
    /// Playback length read from the record's "duration" config value. While isPlay_Vinly is true,
    /// expFactor scales the experience that GetItemExp returns.
    /// </summary>
    private float duration_Play_Vinly;

    /// <summary>
    /// Record id passed to DragVinly. On a drop, one unit of it is used and its config entry is
    /// read.
    /// </summary>
    private string selectVinlyId = string.Empty;
    /// <summary>
    /// Multiplier text parsed by GetItemExp. It is taken from the record's "expFactor" and reset to
    /// "1" when playback ends.
    /// </summary>
    private string expFactor = "1";

    /* ====================================================================================================================== */

    private List<string> moneyAndWeedKeyList;

    /// <summary>
    /// Desk money (WJData "totalMoney") and safe money ("safeMoney") as last read. Spending always
    /// takes from the desk first.
    /// </summary>
    private int totalMoney;

    private int safeMoney;

    /// <summary>
    /// Price found by the last CheckoutPriceIsEnough call, also shown in its "-" note.
    /// </summary>
    private int itemPrice;

    private int totalWeed;

    private int safeWeed;

    /// <summary>
    /// WJData keys SetWeed chose for the weed type, for example "totalWeed2" and "safeWeed2".
    /// </summary>
    private string tempWeedKey;

    private string tempSafeWeedKey;

    /// <summary>
    /// Sprite name and icon picked for each key in CheckoutMoneyAndWeedShowIcon.
    /// </summary>
    private string tempIconName;

    private UISprite tempIcon;

    /* ====================================================================================================================== */

    private Vector3 originPos_Desk;

    /// <summary>
    /// Desk drag offset and flag. The desk returns to originPos_Desk unless it is dropped on a
    /// SafeBox collider.
    /// </summary>
    private Vector3 offsetPos_Desk;

    private bool isPress_Desk;

    /* ====================================================================================================================== */

    private string tempId = string.Empty;

    /* ====================================================================================================================== */

    [SerializeField]
    private List<NormalVisitTime> mNormalVisitTimeList;

    /// <summary>
    /// Robber appear times, one per "visitTime_S_i" entry (its time1 field), used in a cycle.
    /// </summary>
    [SerializeField]
    private List<int> mVisitTime_Robber;

    /// <summary>
    /// Police and alien time tables. Each entry has a normal time and a prop time, and the prop
    /// time applies when WJData "Customize_002" (police) or "Wupin_09" (alien) is 1.
    /// </summary>
    [SerializeField]
    private List<SpecialVisitTime> mSpecialVisitTimeList_Police;

    [SerializeField]
    private List<SpecialVisitTime> mSpecialVisitTimeList_Alien;

    /// <summary>
    /// Visitors other than the robber, police and alien. They are drawn by weight from those whose
    /// openLevel the player has reached.
    /// </summary>
    [SerializeField]
    private List<VisitInfo> mVisitInfoList;

    /// <summary>
    /// Single infos for the special visitors. InitData keeps the last config entry of each type.
    /// </summary>
    [SerializeField]
    private VisitInfo mVisitInfo_Robber;

    [SerializeField]
    private VisitInfo mVisitInfo_Police;

    [SerializeField]
    private VisitInfo mVisitInfo_Alien;

    /// <summary>
    /// Weed types sellable from each level. Lookups scan from the end, so the entries are expected
    /// in ascending level order.
    /// </summary>
    [SerializeField]
    private List<SellTypeInfo> mSellTypeInfoList;

    /// <summary>
    /// Visitor slots. A slot is free when IsCanUse is true, and each visit takes a random free
    /// slot.
    /// </summary>
    private List<VisitItem> mVisitItemList;

    /// <summary>
    /// Sell rules grouped by visitor type, then by limitLevel, in order of first appearance in
    /// config.
    /// </summary>
    private Dictionary<VisitHumanType, List<SellInfo>> mSellDic;

    private List<SellInfo> tempSellInfoList;

    private int tempSellCount;

    private int tempSellPrice;

    /// <summary>
    /// Scratch for the saved special-visitor states read in CheckoutSpecialVisitShowState.
    /// </summary>
    private int tempState;

    /// <summary>
    /// Scratch lists reused by GetVisitInfo and GetCanUseVisitItem; each call clears them first.
    /// </summary>
    private List<VisitInfo> tempVisitInfoList;

    private List<VisitItem> tempVisitItemList;

    private VisitInfo curVisitInfo;

    private VisitItem curVisitItem;

    /// <summary>
    /// Normal visitor timer. curTime collects seconds, a visitor is due when it reaches
    /// duration_NormalVisit, and leaveTime is passed on to VisitItem.Show.
    /// </summary>
    private bool isNormalVisit;

    private float curTime_NormalVisit;

    private int duration_NormalVisit;

    private int leaveTime_NormalVisit;

    /// <summary>
    /// Position in mNormalVisitTimeList, which wraps back to 0 after the last entry.
    /// </summary>
    private int normalVisitIndex;

    /// <summary>
    /// Sum of the weights of the visitors open at the current level, recomputed on every draw.
    /// </summary>
    private int totalProbability;

    /// <summary>
    /// Robber scheduling. isVisit_Robber runs the timer, and isVisit_Wait_Robber means a visit fell
    /// due while every slot was busy. Update turns the timer back on as soon as a slot is free.
    /// </summary>
    private bool isVisit_Robber;

    private bool isVisit_Wait_Robber;

    private float curTime_Visit_Robber;

    private int duration_Visit_Robber;

    private int leaveTime_Visit_Robber;

    private int visitIndex_Robber;

    /// <summary>
    /// Police scheduling, following the same run and wait pattern as the robber.
    /// </summary>
    private bool isVisit_Police;

    private bool isVisit_Wait_Police;

    private float curTime_Visit_Police;

    private int duration_Visit_Police;

    private int leaveTime_Visit_Police;

    private int specialVisitIndex_Police;

    /// <summary>
    /// Alien scheduling, following the same run and wait pattern as the robber.
    /// </summary>
    private bool isVisit_Alien;

    private bool isVisit_Wait_Alien;

    private float curTime_Visit_Alien;

    private int duration_Visit_Alien;

    private int leaveTime_Visit_Alien;

    private int specialVisitIndex_Alien;

    /* ====================================================================================================================== */

    private List<AttackItem> mAttackItemList;

    /// <summary>
    /// Attack cooldown. While isCoolAttack is true, leftTime_CoolAttack counts down in whole
    /// seconds, and each time it reaches zero one attempt comes back.
    /// </summary>
    private bool isCoolAttack;

    private int leftTime_CoolAttack;

    private float curTime_CoolAttack;

    /* ====================================================================================================================== */

    [SerializeField]
    private TaskInfo mTaskInfo0;

    /// <summary>
    /// Task slots: mTaskInfo0 is the top line and mTaskInfo1 the bottom one. An id of "End" means
    /// that slot's chain is finished.
    /// </summary>
    [SerializeField]
    private TaskInfo mTaskInfo1;

    /// <summary>
    /// Task completed and waiting for Button_Ok_Task, together with the underline that was marked
    /// for it.
    /// </summary>
    private TaskInfo curTaskInfo;

    private TaskInfo tempTaskInfo;

    /// <summary>
    /// Scratch for the collect-all tasks: the stored comma list, and the set of distinct ids
    /// rebuilt from it on each event.
    /// </summary>
    private string[] tempHumanArray;

    private Dictionary<string, int> mHumanDic;

    private WJUnderLine curWJUnderLine;

    /// <summary>
    /// Grants the "buy_01" reward once. If WJData "buy_01" is 0, it sets the flag, refreshes the
    /// matching MoneyItem's lock state, pays the config "gets" amount through BuyMoneySuccess and
    /// saves. Once the flag is 1, later calls do nothing.
    /// </summary>
    public void FacebookFinish(){
        if (WJData.GetInt("buy_01",0) == 0) {
            WJData.SetInt ("buy_01", 1);
            for (int i = 0; i != mMoneyItemList.Count; i++) {
                if (mMoneyItemList [i].Id.Equals ("buy_01")) {
                    mMoneyItemList [i].CheckoutIsLock ();
                    break;
                }
            }
            BuyMoneySuccess ("buy_01");
            WJData.SaveData ();
        }
    }

    /// <summary>
    /// Set when TaskTrace finds a completed task. Button_Ok_Task clears it after granting the
    /// experience and loading the next task.
    /// </summary>
    private bool isFinishTask;

    /* ====================================================================================================================== */

    private void Awake()
    {
        // The instance and every collection are created here, before any Start runs, so other
        // objects can use Self from their own Start. The serialized visit tables are replaced by
        // empty lists, and InitData fills them from config.
        self = this;

        mShopItemDic = new Dictionary<ShopMode, List<ShopItem>>();

        mPotItemList = new List<PotItem>();

        mMoneyItemList = new List<MoneyItem>();

        allSeedDic = new Dictionary<PotType, List<string>>();

        mWaterDic = new Dictionary<string, Effect_UI_Water>();

        mFertsDic = new Dictionary<string, string>();

        mNormalVisitTimeList = new List<NormalVisitTime>();

        mVisitTime_Robber = new List<int>();

        mSpecialVisitTimeList_Police = new List<SpecialVisitTime>();
        mSpecialVisitTimeList_Alien = new List<SpecialVisitTime>();

        mVisitInfoList = new List<VisitInfo>();

        mSellTypeInfoList = new List<SellTypeInfo>();

        mVisitItemList = new List<VisitItem>();

        mSellDic = new Dictionary<VisitHumanType, List<SellInfo>>();

        tempVisitInfoList = new List<VisitInfo>();

        tempVisitItemList = new List<VisitItem>();

        moneyAndWeedKeyList = new List<string>();

        mAttackItemList = new List<AttackItem>();

        mHumanDic = new Dictionary<string, int>();
    }

    /* ====================================================================================================================== */

    private void Start()
    {
        // Setup runs as a coroutine so object creation can be spread over several frames; touch
        // stays blocked until it ends.
        StartCoroutine(InitData());
    }

    /// <summary>
    /// Editor-only drawing. The blue box is the camera view, orthographicSize * 2 * aspect wide.
    /// The red box adds the span between the border points, showing the whole area the front can
    /// scroll over. The border points are also moved here, so they follow leftBorder and
    /// rightBorder while editing.
    /// </summary>
    void OnDrawGizmos()
    {
        //显示视野
        if (isShowViewPort && mainCamera != null)
        {
            // Example: orthographicSize 1 on a 960 x 640 pixel camera gives a box 3 world units
            // wide and 2 high.
            float tempValueX_Gizmos = mainCamera.orthographicSize * 2f * mainCamera.pixelWidth / mainCamera.pixelHeight;
            float tempValueY_Gizmos = mainCamera.orthographicSize * 2f;
            Gizmos.color = Color.blue;
            Gizmos.DrawWireCube(mainCamera.transform.position, new Vector3(tempValueX_Gizmos, tempValueY_Gizmos, 0));
        }

        //显示前景可活动范围
        if (isShowFrontRange && mainCamera != null && leftPoint != null && rightPoint != null && leftBorderPoint != null && rightBorderPoint != null)
        {
            leftBorderPoint.localPosition = new Vector3(leftPoint.localPosition.x - leftBorder, leftPoint.localPosition.y, leftPoint.localPosition.z);
            rightBorderPoint.localPosition = new Vector3(rightPoint.localPosition.x + rightBorder, rightPoint.localPosition.y, rightPoint.localPosition.z);
            float tempValueX_Gizmos = mainCamera.orthographicSize * 2f * mainCamera.pixelWidth / mainCamera.pixelHeight;
            tempValueX_Gizmos += rightBorderPoint.position.x - leftBorderPoint.position.x;
            float tempValueY_Gizmos = mainCamera.orthographicSize * 2f;
            Gizmos.color = Color.red;
            Gizmos.DrawWireCube(new Vector3((rightBorderPoint.position.x + leftBorderPoint.position.x) * 0.5f, (rightBorderPoint.position.y + leftBorderPoint.position.y) * 0.5f, panel_Front.position.z), new Vector3(tempValueX_Gizmos, tempValueY_Gizmos, 0));
        }
    }

    /* ====================================================================================================================== */

    private void Update()
    {
        //长按拖动场景背景和前景按钮的触摸检测
        if (!isPress && Input.touchCount > 0)
        {
            // Only the first touch is read. A touch that begins on a collider tagged "Drag" starts
            // a scroll, records the press for the flick test and stops any running scroll tweens.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                ray = uiCamera.ScreenPointToRay(Input.GetTouch(0).position);
                // A hit with another tag, or no hit at all, leaves scrolling idle.
                if (Physics.Raycast(ray, out hitInfo) && hitInfo.collider.tag.Equals("Drag"))
                {
                    isPress = true;
                    isFirstMove = true;
                    pressPos = uiCamera.ScreenToWorldPoint(Input.mousePosition);
                    // Only panel_BG's start position is kept; the front keeps a fixed offset to
                    // the finger instead.
                    beginPos = panel_BG.position;
                    offsetPos_Front = panel_Front.position - pressPos;

                    // Flick tracking starts at the press with the position, the real time (which
                    // ignores timeScale) and a zero travelled distance.
                    pressPosX_AutoMove = pressPos.x;
                    curPosX_AutoMove = pressPosX_AutoMove;
                    perPosX_AutoMove = curPosX_AutoMove;
                    pressTime_AutoMove = Time.realtimeSinceStartup;
                    totalDistance_AutoMove = 0f;

                    // Stopping the tweens lets a new drag interrupt a flick or a scroll-button
                    // move partway through.
                    if (mWJTweenPosition_Panel_Front.IsPlay)
                    {
                        mWJTweenPosition_Panel_Front.Stop();
                    }

                    if (mWJTweenPosition_Panel_BG.IsPlay)
                    {
                        mWJTweenPosition_Panel_BG.Stop();
                    }
                }
            }
        }

        //拖动移动
        if (isPress && Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                // The background moves by the finger's X travel times moveFactor while the front
                // follows the finger exactly, which gives the two layers different speeds.
                movePos = uiCamera.ScreenToWorldPoint(Input.GetTouch(0).position);
                panel_BG.position = new Vector3(beginPos.x + (movePos.x - pressPos.x) * moveFactor, panel_BG.position.y, panel_BG.position.z);
                panel_Front.position = new Vector3(offsetPos_Front.x + movePos.x, panel_Front.position.y, panel_Front.position.z);
                //判断滑动是否在范围内
                if (!CheckoutMoveRange())
                {
                    // At a limit, CheckoutMoveRange has already snapped both panels to matching
                    // ends. Ending the press means the release branch below is skipped, so no
                    // flick starts from the edge.
                    isPress = false;
                }

                if (isFirstMove)
                {
                    isFirstMove = false;
                    // The first real movement removes an open record selection effect.
                    if (tempEffect_Vinly_Select != null)
                    {
                        tempEffect_Vinly_Select.Recycle();
                        tempEffect_Vinly_Select = null;
                    }
                }

                // Adds up the absolute X steps between Moved events.
                curPosX_AutoMove = movePos.x;
                totalDistance_AutoMove += Mathf.Abs(curPosX_AutoMove - perPosX_AutoMove);
                perPosX_AutoMove = curPosX_AutoMove;
            }
        }

        if (isPress && Input.touchCount > 0)
        {
            // Ended and Canceled both finish the drag. Direction 1 means the finger ended left of
            // the press, 2 right, and 0 no net movement, which skips the flick test.
            if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
            {
                isPress = false;
                upPosX_AutoMove = uiCamera.ScreenToWorldPoint(Input.GetTouch(0).position).x;
                upTime_AutoMove = Time.realtimeSinceStartup;
                if (upPosX_AutoMove < pressPosX_AutoMove)
                {
                    moveDir = 1;
                }
                else if(upPosX_AutoMove > pressPosX_AutoMove)
                {
                    moveDir = 2;
                }
                else
                {
                    moveDir = 0;
                }

                if (moveDir > 0)
                {
                    CheckoutIsAutoMove(moveDir);
                }
            }
        }

        if(!isPress_Desk && Input.touchCount > 0)
        {
            // A touch that begins on a collider tagged "Desk" starts the desk drag and stores the
            // desk-to-finger offset in mainCamera world space.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                ray = mainCamera.ScreenPointToRay(Input.GetTouch(0).position);
                if (Physics.Raycast(ray, out hitInfo) && hitInfo.collider.tag.Equals("Desk"))
                {
                    isPress_Desk = true;
                    offsetPos_Desk = deskTrans.position - mainCamera.ScreenToWorldPoint(Input.GetTouch(0).position);
                }
            }
        }

        if(isPress_Desk && Input.touchCount > 0)
        {
            if(Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                deskTrans.position = offsetPos_Desk + mainCamera.ScreenToWorldPoint(Input.GetTouch(0).position);
                // Every tenth frame while obj_Wupin_02 is active, the finger's ray is tested for a
                // collider whose name contains "SafeBox". Comparing the current sprite name first
                // means each sound plays only when the hover state changes.
                if (Time.frameCount % 10 == 0 && obj_Wupin_02.activeSelf)
                {
                    ray = mainCamera.ScreenPointToRay(Input.GetTouch(0).position);
                    if (Physics.Raycast(ray, out hitInfo))
                    {
                        if (hitInfo.collider.name.Contains("SafeBox"))
                        {
                            if (!icon_SafeBox.spriteName.Equals("Wupin_02_002"))
                            {
                                icon_SafeBox.spriteName = "Wupin_02_002";
                                icon_SafeBox.MakePixelPerfect();
                                WJMusics.Self.Play(SoundId.sound_8);
                            }
                        }
                        else
                        {
                            if (!icon_SafeBox.spriteName.Equals("Wupin_02_001"))
                            {
                                icon_SafeBox.spriteName = "Wupin_02_001";
                                icon_SafeBox.MakePixelPerfect();
                                WJMusics.Self.Play(SoundId.sound_9);
                            }
                        }
                    }
                }
            }
        }

        if(isPress_Desk && Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
            {
                isPress_Desk = false;
                ray = mainCamera.ScreenPointToRay(Input.GetTouch(0).position);
                // Dropping over a SafeBox collider moves the desk contents into the safe. Any
                // other hit, or no hit, returns the desk to its start position. The safe sprite is
                // reset only when the ray hits something.
                if (Physics.Raycast(ray, out hitInfo))
                {
                    if (hitInfo.collider.name.Contains("SafeBox"))
                    {
                        DeskInfoInToSafeBox();
                    }
                    else
                    {
                        deskTrans.localPosition = originPos_Desk;
                    }
                    if (!icon_SafeBox.spriteName.Equals("Wupin_02_001"))
                    {
                        icon_SafeBox.spriteName = "Wupin_02_001";
                        icon_SafeBox.MakePixelPerfect();
                        WJMusics.Self.Play(SoundId.sound_9);
                    }
                }
                else
                {
                    deskTrans.localPosition = originPos_Desk;
                }
            }
        }

        if (isPress_Vinly && Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                tempEffect_Vinly_Drag.transform.position = offsetPos_Vinly + mainCamera.ScreenToWorldPoint(Input.GetTouch(0).position);
            }
        }

        if (isPress_Vinly && Input.touchCount > 0)
        {
            // Dropping a record on a collider whose name contains "Computer" starts playback. Its
            // duration and expFactor come from the record's JSON entry, one unit is used, the
            // animation is shown and a Use task event is sent.
            if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
            {
                isPress_Vinly = false;
                ray = mainCamera.ScreenPointToRay(Input.GetTouch(0).position);
                if (Physics.Raycast(ray, out hitInfo))
                {
                    if (hitInfo.collider.name.Contains("Computer"))
                    {
                        isPlay_Vinly = true;
                        curTime_Play_Vinly = 0f;
                        tempData = Config.GetString(selectVinlyId);
                        tempJdItem = JsonMapper.ToObject<JsonData>(tempData);
                        duration_Play_Vinly = float.Parse(tempJdItem["duration"].ToString());
                        expFactor = tempJdItem["expFactor"].ToString();

                        // Example: a stock of 1 becomes 0, while a stock of 0 stays 0 rather than
                        // going negative.
                        tempCount = WJData.GetInt(selectVinlyId, 0);
                        tempCount -= 1;
                        tempCount = tempCount < 0 ? 0 : tempCount;
                        WJData.SetInt(selectVinlyId, tempCount);

                        if (!anim_Wupin_03.activeSelf)
                        {
                            anim_Wupin_03.SetActive(true);
                        }

                        Self.TaskTrace(TastType.Use, selectVinlyId);

                        WJMusics.Self.Play(SoundId.sound_36);

                        // This local SoundId is separate from the string field tempId. An id other
                        // than Vinly_001 to Vinly_005 keeps sound_31.
                        SoundId tempId = SoundId.sound_31;
                        switch (selectVinlyId)
                        {
                            case "Vinly_001":
                                tempId = SoundId.sound_31;
                                break;
                            case "Vinly_002":
                                tempId = SoundId.sound_32;
                                break;
                            case "Vinly_003":
                                tempId = SoundId.sound_33;
                                break;
                            case "Vinly_004":
                                tempId = SoundId.sound_34;
                                break;
                            case "Vinly_005":
                                tempId = SoundId.sound_35;
                                break;
                        }
                        WJMusics.Self.PlayInMainSource(tempId);
                    }
                }
                // Whatever the drop target, the drag effect and any selection effect are recycled.
                tempEffect_Vinly_Drag.Recycle();
                tempEffect_Vinly_Drag = null;
                if (tempEffect_Vinly_Select != null)
                {
                    tempEffect_Vinly_Select.Recycle();
                    tempEffect_Vinly_Select = null;
                }
            }
        }

        //检查是否有普通客户请求
        if (isNormalVisit)
        {
            // Subtracting the duration keeps the overshoot: with a duration of 20 and 20.3 s
            // collected, 0.3 s carries into the next wait.
            curTime_NormalVisit += Time.deltaTime;
            if (curTime_NormalVisit >= duration_NormalVisit)
            {
                // A normal visit is skipped when no slot is free, but the next delay is scheduled
                // either way (the GetVisitNextAppearTime call below).
                curTime_NormalVisit -= duration_NormalVisit;
                //播放一个普通客户人物动画
                if (GetCanUseVisitItem(ref curVisitItem))
                {
                    // The visitor is a weighted random pick among normal visitors open at the
                    // current level, shown in a random free slot.
                    curVisitItem.Show(GetVisitInfo(VisitHumanType.Pauper), visitItemFromX, visitItemToX, WJManagers.Self.duration_VisitItemShow, leaveTime_NormalVisit);
                    
                    //播放声音
                    List<SoundId> tempSoundIdList = new List<SoundId>();
                    tempSoundIdList.Add(SoundId.sound_1);
                    tempSoundIdList.Add(SoundId.sound_2);
                    // Random.Range with int bounds excludes the upper bound, so the index is 0 or
                    // 1.
                    tempRandom = UnityEngine.Random.Range(0, 2);
                    WJMusics.Self.Play(tempSoundIdList[tempRandom]);
                }

                //计算出下一波客户的到达时间
                GetVisitNextAppearTime(VisitHumanType.Pauper, ref duration_NormalVisit, ref leaveTime_NormalVisit);
            }
        }

        //检查是否有特殊客户请求
        if (isVisit_Robber)
        {
            curTime_Visit_Robber += Time.deltaTime;
            // Unlike a normal visit, a due robber is not skipped. With no free slot the timer
            // stops in the waiting state, and because curTime stays past the duration, the robber
            // shows on the first frame after the timer is turned back on that still finds a free
            // slot.
            if (curTime_Visit_Robber >= duration_Visit_Robber)
            {
                if (GetCanUseVisitItem(ref curVisitItem))
                {
                    curTime_Visit_Robber -= duration_Visit_Robber;
                    curVisitItem.Show(mVisitInfo_Robber, visitItemFromX, visitItemToX, WJManagers.Self.duration_VisitItemShow, leaveTime_Visit_Robber);
                    GetVisitNextAppearTime(VisitHumanType.Robber, ref duration_Visit_Robber, ref leaveTime_Visit_Robber);
                    ShowWarning();

                    WJMusics.Self.Play(SoundId.sound_4);
                }
                else
                {
                    isVisit_Robber = false;
                    isVisit_Wait_Robber = true;
                }
            }
        }
        // Tested every frame, so a slot freed by any visitor turns the robber timer back on.
        if(isVisit_Wait_Robber && GetCanUseVisitItem(ref curVisitItem))
        {
            isVisit_Robber = true;
            isVisit_Wait_Robber = false;
        }

        if (isVisit_Police)
        {
            curTime_Visit_Police += Time.deltaTime;
            if (curTime_Visit_Police >= duration_Visit_Police)
            {
                if (GetCanUseVisitItem(ref curVisitItem))
                {
                    curTime_Visit_Police -= duration_Visit_Police;
                    curVisitItem.Show(mVisitInfo_Police, visitItemFromX, visitItemToX, WJManagers.Self.duration_VisitItemShow, leaveTime_Visit_Police);
                    GetVisitNextAppearTime(VisitHumanType.Police, ref duration_Visit_Police, ref leaveTime_Visit_Police);
                    ShowWarning();

                    WJMusics.Self.Play(SoundId.sound_3);
                }
                else
                {
                    isVisit_Police = false;
                    isVisit_Wait_Police = true;
                }
            }
        }
        if (isVisit_Wait_Police && GetCanUseVisitItem(ref curVisitItem))
        {
            isVisit_Police = true;
            isVisit_Wait_Police = false;
        }

        if (isVisit_Alien)
        {
            curTime_Visit_Alien += Time.deltaTime;
            if (curTime_Visit_Alien >= duration_Visit_Alien)
            {
                if (GetCanUseVisitItem(ref curVisitItem))
                {
                    curTime_Visit_Alien -= duration_Visit_Alien;
                    curVisitItem.Show(mVisitInfo_Alien, visitItemFromX, visitItemToX, WJManagers.Self.duration_VisitItemShow, leaveTime_Visit_Alien);
                    GetVisitNextAppearTime(VisitHumanType.Alien, ref duration_Visit_Alien, ref leaveTime_Visit_Alien);
                    ShowWarning();

                    WJMusics.Self.Play(SoundId.sound_5);
                }
                else
                {
                    isVisit_Alien = false;
                    isVisit_Wait_Alien = true;
                }
            }
        }
        if (isVisit_Wait_Alien && GetCanUseVisitItem(ref curVisitItem))
        {
            isVisit_Alien = true;
            isVisit_Wait_Alien = false;
        }

        //检查Vinly强制播放
        if (isPlay_Vinly)
        {
            // When playback ends, the experience multiplier goes back to 1 and the animation is
            // hidden.
            curTime_Play_Vinly += Time.deltaTime;
            if(curTime_Play_Vinly >= duration_Play_Vinly)
            {
                isPlay_Vinly = false;
                curTime_Play_Vinly = 0f;
                expFactor = "1";
                if (anim_Wupin_03.activeSelf)
                {
                    anim_Wupin_03.SetActive(false);
                }
            }
        }

        //检查强攻冷却时间
        if (isCoolAttack)
        {
            // Ticks in whole seconds; subtracting 1 keeps the fractional remainder.
            curTime_CoolAttack += Time.deltaTime;
            if (curTime_CoolAttack >= 1f)
            {
                curTime_CoolAttack -= 1f;
                leftTime_CoolAttack -= 1;
                leftTime_CoolAttack = leftTime_CoolAttack < 0 ? 0 : leftTime_CoolAttack;
                // At zero one attempt comes back. Example: limit 3, leftTimes "1",
                // duration_CoolAttack 600: after 600 s leftTimes is "2" and the countdown restarts
                // at 600. Reaching 3 stops cooling and clears the time label.
                if (leftTime_CoolAttack == 0)
                {
                    int tempT = int.Parse(leftTimes) + 1;
                    if(tempT >= WJManagers.Self.attackCoolTimeLimit)
                    {
                        tempT = WJManagers.Self.attackCoolTimeLimit;
                        isCoolAttack = false;
                        curTime_CoolAttack = 0f;
                        label_Time_Attack.text = string.Empty;
                    }
                    leftTimes = tempT.ToString();
                    label_Count_Attack.text = leftTimes + "/" + WJManagers.Self.attackCoolTimeLimit.ToString();
                    leftTime_CoolAttack = WJManagers.Self.duration_CoolAttack;
                }
                else
                {
                    // Otherwise the label shows the remaining seconds through WJMath.FormatTime.
                    label_Time_Attack.text = WJMath.FormatTime(leftTime_CoolAttack);
                }
            }
        }

    }

    /* ====================================================================================================================== */

    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <returns></returns>
    private IEnumerator InitData()
    {
        // Touch stays blocked for the whole setup. The order matters: layout values come first
        // because pots, shop items, clip panels and visitor slots are placed from them; config
        // tables are read before visits start; and the level is read before RefreshData and the
        // visit rules.
        CloseUITouch();

        //滑动面板的长度
        panel_BG.GetComponent<BoxCollider>().size = new Vector3(slideTotalLength, panel_BG.GetComponent<BoxCollider>().size.y, panel_BG.GetComponent<BoxCollider>().size.z);

        //获取视野尺寸
        float screenRate = Screen.height * 1f / Screen.width;
        // Viewport example: a 1080 x 2340 screen has a ratio of 2.17, giving width 640 and height
        // 1386.7 (a long screen). A 768 x 1024 screen has a ratio of 1.33, giving height 960 and
        // width 720.
        if (screenRate > DEFAULTSCREENRATE)
        {
            viewportPixelWidth = 640f;
            viewportPixelHeight = 640f * screenRate;
            isLongScreen = true;
        }
        else
        {
            viewportPixelWidth = 960f / screenRate;
            viewportPixelHeight = 960f;
            isLongScreen = false;
        }
        // Half a viewport beyond the right border is where the visitor slots are attached later.
        rightSidePoint.localPosition = new Vector3(rightPoint.localPosition.x + rightBorder + viewportPixelWidth * 0.5f, rightPoint.localPosition.y, rightPoint.localPosition.z);

        // Example: slideTotalLength 2000, viewport width 640 and borderWidth 5 give maxPosX_BG 675
        // and minPosX_BG -675. The background starts at its max, the left end.
        maxPosX_BG = (slideTotalLength - viewportPixelWidth) * 0.5f - borderWidth;
        minPosX_BG = -maxPosX_BG;
        panel_BG.transform.localPosition = new Vector3(maxPosX_BG, panel_BG.transform.localPosition.y, panel_BG.transform.localPosition.z);

        // The front also starts at its max, so both panels begin at the left end together.
        minPosX_Front = -Mathf.Abs(rightPoint.localPosition.x + rightBorder);
        maxPosX_Front = Mathf.Abs(leftPoint.localPosition.x - leftBorder);
        panel_Front.transform.localPosition = new Vector3(maxPosX_Front, panel_Front.transform.localPosition.y, panel_Front.transform.localPosition.z);

        // The numerator is the background's full travel (2 * maxPosX_BG). The denominator is the
        // front's travel when leftPoint.x - leftBorder is negative and rightPoint.x + rightBorder
        // is positive. Example: 1350 over pots from -300 to 300 with 640 borders gives 1350 / 1880
        // ≈ 0.718.
        moveFactor = (slideTotalLength - viewportPixelWidth - borderWidth * 2f) / (rightPoint.localPosition.x - leftPoint.localPosition.x + leftBorder + rightBorder);

        //初始化本地时间
        DateTime tempDateTime = DateTime.Now;
        // Time is counted in seconds from DateTime's zero tick in local time, and "offDateTime" is
        // stored as text and parsed as a double. A missing value counts as one second ago, and a
        // stored time at or after now gives 0.
        TimeSpan timeSpan = new TimeSpan(tempDateTime.Ticks);
        long curDateTime = (long)timeSpan.TotalSeconds;
        long offDateTime = (long)(Double.Parse(WJData.GetString("offDateTime", "0")));
        if(offDateTime == 0){
            offDateTime = curDateTime - 1;
        }
        // The elapsed seconds are passed to every pot's Init.
        int pastTime = curDateTime > offDateTime ? (int)(curDateTime - offDateTime) : 0;

        //初始化Item
        spaceX = (rightPoint.localPosition.x - leftPoint.localPosition.x) / (WJManagers.Self.potTotalCount - 1);
        // Both branches give startX = centerX - (count - 1) / 2 * spaceX, which is leftPoint.x:
        // 1.5 gaps for 4 pots, 2 gaps for 5. The row therefore spans exactly from leftPoint to
        // rightPoint.
        float centerX = (rightPoint.localPosition.x + leftPoint.localPosition.x) * 0.5f;
        float startX = WJManagers.Self.potTotalCount % 2 == 0 ? centerX - (WJManagers.Self.potTotalCount / 2 - 0.5f) * spaceX : centerX - (WJManagers.Self.potTotalCount / 2) * spaceX;
        int tempIndex = 0;
        PotItem tempPot = null;
        for (int i = 0; i < WJManagers.Self.potTotalCount; i++)
        {
            // Pots come from ObjectPools and are parented to panel_Front so they scroll with it.
            // They start closed, and CheckoutPotItemCount opens the owned ones after the loop.
            tempPot = ObjectPools.Self.GetNeedObject("PotItem").GetComponent<PotItem>();
            tempPot.name = "PotItem_" + i;
            tempPot.transform.parent = panel_Front;
            tempPot.transform.localScale = Vector3.one;
            tempPot.transform.localPosition = new Vector3(startX + i * spaceX, potY, 0);
            tempPot.Init("PotItem_" + i, WJManagers.Self.potItemMaxWater,pastTime);
            tempPot.Close();
            mPotItemList.Add(tempPot);
            // tempIndex is shared by every creation loop in this coroutine. A frame is yielded
            // whenever it is a nonzero multiple of delayFrameCount; with the default 10 that
            // happens on items 10, 20 and so on, counted from 0.
            if (tempIndex != 0 && tempIndex % delayFrameCount == 0)
            {
                yield return null;
            }
            tempIndex++;
        }
        // Opens the first totalPotCount pots, at least one.
        CheckoutPotItemCount();

        bottom_Shop.localPosition = new Vector3(bottom_Shop.localPosition.x, -viewportPixelHeight, bottom_Shop.localPosition.z);
        // Example: a viewport height of 960 with top and bottom at 200 gives relativeClipY 560 and
        // a clip center at -480.
        relativeClipY = viewportPixelHeight - topHeight_Shop - bottomHeight_Shop;
        clipPanelTrans.localPosition = new Vector3(clipPanelTrans.localPosition.x, -(topHeight_Shop + relativeClipY * 0.5f), clipPanelTrans.localPosition.z);
        // The clip width grows by the viewport's extra width over 640, and its height becomes
        // relativeClipY.
        clipPanel.clipRange = new Vector4(0, 0, clipPanel.clipRange.z + (int)viewportPixelWidth - 640, relativeClipY);

        shop_Bg1.width = (int)viewportPixelWidth + 2;
        // The backgrounds grow by the difference from the 640 x 960 layout, except shop_Bg1's
        // width, which is set to the viewport width + 2.
        shop_Bg1.height = shop_Bg1.height + (int)viewportPixelHeight - 960;
        shop_Bg2.width = shop_Bg2.width + (int)viewportPixelWidth - 640;
        shop_Bg2.height = shop_Bg2.height + (int)viewportPixelHeight - 960;

        float centerPosY = -viewportPixelHeight * 0.5f;
        // On long screens the button spacing grows by an eighth of the extra height, and the first
        // button sits 2.5 gaps above the vertical center. Example: height 1386.7 and shopBtnSpaceY
        // 200 give a spacing of 253.3.
        float tempSpaceY = shopBtnSpaceY + (viewportPixelHeight - 960) * 0.25f * 0.5f;
        float startPosY = centerPosY + tempSpaceY * 2.5f;
        if (isLongScreen)
        {
            for (int i = 0; i < shopBtnArray.Length; i++)
            {
                shopBtnArray[i].localPosition = new Vector3(shopBtnArray[i].localPosition.x, startPosY - i * tempSpaceY, shopBtnArray[i].localPosition.z);
            }
        }

        //初始化商店Item
        startPosY = (relativeClipY - shopItemScaleY) * 0.5f;
        // The startPosY above is (relativeClipY - shopItemScaleY) / 2. With 560 and 200 it is 180,
        // so with shopSpaceY 200 the items sit at 180, -20, -220 and so on. The attack items reuse
        // this start value later.
        ShopItem tempShopItem = null;
        // Categories are built in this order. Each item id is the mode name, "_" and GetOOXIndex(j
        // + 1), and the same id is the config key used for its price.
        List<ShopMode> tempShopModeList = new List<ShopMode>();
        tempShopModeList.Add(ShopMode.Watering);
        tempShopModeList.Add(ShopMode.Seed);
        tempShopModeList.Add(ShopMode.Pot);
        tempShopModeList.Add(ShopMode.Ferts);
        tempShopModeList.Add(ShopMode.Customize);
        tempShopModeList.Add(ShopMode.Vinly);
        int totalCount = 0;
        mShopItemDic.Clear();
        GameObject tempParent = null;
        ShopMode key = ShopMode.Seed;
        string id = string.Empty;
        for (int i = 0; i != tempShopModeList.Count; i++)
        {
            key = tempShopModeList[i];
            // Each category takes its item count from WJManagers and parents its items to its own
            // panel.
            switch (key)
            {
                case ShopMode.Watering:
                    totalCount = WJManagers.Self.modeCount_One;
                    tempParent = panel_One;
                    break;
                case ShopMode.Seed:
                    totalCount = WJManagers.Self.modeCount_Two;
                    tempParent = panel_Two;
                    break;
                case ShopMode.Pot:
                    totalCount = WJManagers.Self.modeCount_Three;
                    tempParent = panel_Three;
                    break;
                case ShopMode.Ferts:
                    totalCount = WJManagers.Self.modeCount_Four;
                    tempParent = panel_Four;
                    break;
                case ShopMode.Customize:
                    totalCount = WJManagers.Self.modeCount_Five;
                    tempParent = panel_Five;
                    break;
                case ShopMode.Vinly:
                    totalCount = WJManagers.Self.modeCount_Six;
                    tempParent = panel_Six;
                    break;
            }
            for (int j = 0; j < totalCount; j++)
            {
                tempObj = ObjectPools.Self.GetNeedObject(key.ToString());
                id = key.ToString() + "_" + WJManagers.Self.GetOOXIndex(j + 1);
                tempObj.name = id;

                tempShopItem = tempObj.GetComponent<ShopItem>();

                //按照顺序初始化界面
                tempShopItem.Init(id, key,
                    tempParent.transform,
                    new Vector3(tempObj.transform.localPosition.x, startPosY - j * shopSpaceY, tempObj.transform.localPosition.z),
                    viewportPixelWidth);

                //保存娱乐设备
                if (mShopItemDic.TryGetValue(key, out tempShopItemList))
                {
                    // The first item of a category creates that category's list.
                    tempShopItemList.Add(tempShopItem);
                }
                else
                {
                    tempShopItemList = new List<ShopItem>();
                    tempShopItemList.Add(tempShopItem);
                    mShopItemDic.Add(key, tempShopItemList);
                }

                if (tempIndex != 0 && tempIndex % delayFrameCount == 0)
                {
                    yield return null;
                }
                tempIndex++;
            }
        }
        // The shop opens on Watering first.
        curShopMode = ShopMode.Watering;

        //初始化购买界面
        MoneyItem tempMoneyItem = null;
        Vector3 tempPos = Vector3.zero;
        float startX_MoneyItem = -moneyItemSpaceX * 0.5f;
        // Rows = ceil(count / 2), and startY centers those rows around 0.
        tempCount = WJManagers.Self.moneyItemCount / 2 + WJManagers.Self.moneyItemCount % 2;
        float startY_MoneyItem = tempCount % 2 == 0 ? -(tempCount / 2 - 0.5f) * moneyItemSpaceY : -(tempCount / 2) * moneyItemSpaceY;
        mMoneyItemList.Clear();
        for (int i = 1; i <= WJManagers.Self.moneyItemCount; i++)
        {
            tempMoneyItem = ObjectPools.Self.GetNeedObject("MoneyItem").GetComponent<MoneyItem>();
            // Item 1 sits alone at x 0. From item 2 on, even indices go left, odd ones right, in
            // row i / 2. Example with 5 items and spacing 200 x 300: item 1 at (0, -300), items 2
            // and 3 at (-100, 0) and (100, 0), items 4 and 5 at (-100, 300) and (100, 300).
            if (i == 1)
            {
                tempPos = new Vector3(0, startY_MoneyItem, 0);
            }
            else
            {
                tempPos = new Vector3(startX_MoneyItem + (i % 2) * moneyItemSpaceX, startY_MoneyItem + (i / 2) * moneyItemSpaceY, 0);
            }
            tempMoneyItem.Init("buy_" + WJManagers.Self.GetOXIndex(i), panel_BuyMoney.transform, tempPos);
            mMoneyItemList.Add(tempMoneyItem);
        }

        string data = string.Empty;
        string localKey = string.Empty;
        JsonData jdItem = null;
        tempWater = 0;
        localIndex = 0;
        mWaterDic.Clear();
        // Only plain waters (swapId "None") get an indicator, because bundles are converted into a
        // plain water when bought. Watering_001 defaults to WJManagers.initWatering_001_Count; the
        // others default to 0.
        for (int i = 1; i <= WJManagers.Self.modeCount_One; i++)
        {
            localKey = ShopMode.Watering.ToString() + "_" + WJManagers.Self.GetOOXIndex(i);
            data = Config.GetString(localKey);
            jdItem = JsonMapper.ToObject<JsonData>(data);
            swapId = (string)jdItem["swapId"];
            if (swapId.Equals("None"))
            {
                tempWater = (int)jdItem["water"];
                if (!mWaterDic.TryGetValue(localKey, out tempEffect_UI_Water))
                {
                    tempEffect_UI_Water = ObjectManagers.GetSingleEffect("Effect_UI_Water") as Effect_UI_Water;
                    tempEffect_UI_Water.Init(null, leftAreaTrans, 
                        new Vector3(leftAreaBeginPoint.localPosition.x, leftAreaBeginPoint.localPosition.y - (localIndex++) * leftAreaSpaceY, leftAreaBeginPoint.localPosition.z));
                    tempEffect_UI_Water.SetInfo(localKey, localKey.Equals("Watering_001") ? WJData.GetInt("Watering_001", WJManagers.Self.initWatering_001_Count) : WJData.GetInt(localKey, 0), tempWater);
                    mWaterDic.Add(localKey, tempEffect_UI_Water);
                }
                else
                {
                    // A repeated id only logs a warning and keeps the first indicator.
                    Debug.LogWarning("Error : localKey = " + localKey + " is exist in mWaterDic !");
                }
            }
        }
        // Selects the last stocked water and points the arrow at it, or hides the arrow if there
        // is none.
        SetLeftAreaArrowPos();
        
        PotType tempPotType = PotType.Pot;
        // Seed ids are grouped by the "potType" in their config, which the seed queries later look
        // up.
        for (int i = 1; i <= WJManagers.Self.modeCount_Two; i++)
        {
            localKey = ShopMode.Seed.ToString() + "_" + WJManagers.Self.GetOOXIndex(i);
            data = Config.GetString(localKey);
            jdItem = JsonMapper.ToObject<JsonData>(data);
            tempPotType = (PotType)((int)jdItem["potType"]);
            if (allSeedDic.TryGetValue(tempPotType, out tempStrList))
            {
                tempStrList.Add(localKey);
            }
            else
            {
                tempStrList = new List<string>();
                tempStrList.Add(localKey);
                allSeedDic.Add(tempPotType, tempStrList);
            }
        }
        yield return null;

        mFertsDic.Clear();
        // Every fertilizer id is registered up front, so the fertilizer queries see saved stock
        // even for ids not bought this session.
        for (int i = 1; i <= WJManagers.Self.modeCount_Four; i++)
        {
            localKey = ShopMode.Ferts.ToString() + "_" + WJManagers.Self.GetOOXIndex(i);
            if (!mFertsDic.TryGetValue(localKey, out tempValue_Fert))
            {
                mFertsDic.Add(localKey, localKey);
            }
        }

        //初始化Visit普通客户信息文档
        NormalVisitTime tempNormalVisitTime = null;
        mNormalVisitTimeList.Clear();
        // Indices 0 to normalVisitMaxIndex inclusive. mode1 to mode4 are alternative appear times
        // that GetVisitNextAppearTime chooses from, based on owned customizations.
        for (int i = 0; i <= WJManagers.Self.normalVisitMaxIndex; i++)
        {
            tempData = Config.GetString("visitTime_" + i);
            tempJdItem = JsonMapper.ToObject<JsonData>(tempData);
            tempNormalVisitTime = new NormalVisitTime();
            tempNormalVisitTime.leaveTime = (int)tempJdItem["leaveTime"];
            tempNormalVisitTime.mode1 = (int)tempJdItem["mode1"];
            tempNormalVisitTime.mode2 = (int)tempJdItem["mode2"];
            tempNormalVisitTime.mode3 = (int)tempJdItem["mode3"];
            tempNormalVisitTime.mode4 = (int)tempJdItem["mode4"];
            mNormalVisitTimeList.Add(tempNormalVisitTime);
        }

        //初始化Visit特殊客户信息文档
        SpecialVisitTime tempSpecialVisitTime = null;
        int tempTime = 0;
        mVisitTime_Robber.Clear();
        mSpecialVisitTimeList_Police.Clear();
        mSpecialVisitTimeList_Alien.Clear();
        // Each "visitTime_S_i" entry feeds all three special tables: time1 for the robber, time2
        // and time4 for the police normal and prop times, time3 and time5 for the alien.
        for (int i = 0; i <= WJManagers.Self.specialVisitMaxIndex; i++)
        {
            tempData = Config.GetString("visitTime_S_" + i);
            tempJdItem = JsonMapper.ToObject<JsonData>(tempData);
            //Robber
            tempTime = (int)tempJdItem["time1"];
            mVisitTime_Robber.Add(tempTime);
            //Police
            tempSpecialVisitTime = new SpecialVisitTime();
            tempSpecialVisitTime.normal = (int)tempJdItem["time2"];
            tempSpecialVisitTime.prop = (int)tempJdItem["time4"];
            mSpecialVisitTimeList_Police.Add(tempSpecialVisitTime);
            //Alien
            tempSpecialVisitTime = new SpecialVisitTime();
            tempSpecialVisitTime.normal = (int)tempJdItem["time3"];
            tempSpecialVisitTime.prop = (int)tempJdItem["time5"];
            mSpecialVisitTimeList_Alien.Add(tempSpecialVisitTime);
        }
        // Every cyclic schedule starts again from its first entry each time the scene loads.
        normalVisitIndex = 0;
        visitIndex_Robber = 0;
        specialVisitIndex_Police = 0;
        specialVisitIndex_Alien = 0;

        //初始化客户信息
        VisitInfo tempVisitInfo = null;
        mVisitInfoList.Clear();
        for (int i = 1; i <= WJManagers.Self.visitMaxIndex; i++)
        {
            // Visitor entries are "Rw_" + GetOXIndex(i) for i from 1 to visitMaxIndex. Name and
            // dialog text use the "_ch" fields when the system language is Chinese and "_en"
            // otherwise.
            tempData = Config.GetString("Rw_" + WJManagers.Self.GetOXIndex(i));
            tempJdItem = JsonMapper.ToObject<JsonData>(tempData);
            tempVisitInfo = new VisitInfo();
            tempVisitInfo.id = "Rw_" + WJManagers.Self.GetOXIndex(i);
            tempVisitInfo.mVisitHumanType = (VisitHumanType)((int)tempJdItem["type"]);
            tempVisitInfo.openLevel = (int)tempJdItem["openLevel"];
            tempVisitInfo.probability = (int)tempJdItem["probability"];
            tempVisitInfo.propUnlockLevel = (int)tempJdItem["propUnlockLevel"];
            tempVisitInfo.propId = (string)tempJdItem["propId"];

            tempVisitInfo.name = WJSystem.GetSystemLanuage(WJSystem.IsAutoGetLanuage) == WJSystem.Language.Chinese ? (string)tempJdItem["name_ch"] : (string)tempJdItem["name_en"];
            tempVisitInfo.dialog_0 = WJSystem.GetSystemLanuage(WJSystem.IsAutoGetLanuage) == WJSystem.Language.Chinese ? (string)tempJdItem["dialog_0_ch"] : (string)tempJdItem["dialog_0_en"];
            tempVisitInfo.dialog_1 = WJSystem.GetSystemLanuage(WJSystem.IsAutoGetLanuage) == WJSystem.Language.Chinese ? (string)tempJdItem["dialog_1_ch"] : (string)tempJdItem["dialog_1_en"];
            tempVisitInfo.dialog_2 = WJSystem.GetSystemLanuage(WJSystem.IsAutoGetLanuage) == WJSystem.Language.Chinese ? (string)tempJdItem["dialog_2_ch"] : (string)tempJdItem["dialog_2_en"];
            tempVisitInfo.dialog_3 = WJSystem.GetSystemLanuage(WJSystem.IsAutoGetLanuage) == WJSystem.Language.Chinese ? (string)tempJdItem["dialog_3_ch"] : (string)tempJdItem["dialog_3_en"];

            // The robber, police and alien are kept as single infos, where a later entry of the
            // same type replaces an earlier one. All other types form the weighted normal pool.
            if (tempVisitInfo.mVisitHumanType == VisitHumanType.Robber)
            {
                mVisitInfo_Robber = tempVisitInfo;
            }
            else if (tempVisitInfo.mVisitHumanType == VisitHumanType.Police)
            {
                mVisitInfo_Police = tempVisitInfo;
            }
            else if (tempVisitInfo.mVisitHumanType == VisitHumanType.Alien)
            {
                mVisitInfo_Alien = tempVisitInfo;
            }
            else
            {
                mVisitInfoList.Add(tempVisitInfo);
            }
        }
        yield return null;

        //初始化Sell信息
        SellInfo tempSellInfo = null;
        SellPriceInfo tempSellPriceInfo = null;
        VisitHumanType tempVisitHumanType = VisitHumanType.Pauper;
        int tempLimitLevel = 0;
        bool isFind = false;
        mSellDic.Clear();
        // Entries sharing both a visitor type and a limitLevel become price options of one
        // SellInfo. Example: sell_0 and sell_3, both Pauper with limitLevel 5, give one SellInfo
        // holding two options.
        for (int i = 0; i <= WJManagers.Self.sellMaxIndex; i++)
        {
            tempData = Config.GetString("sell_" + i);
            tempJdItem = JsonMapper.ToObject<JsonData>(tempData);
            tempLimitLevel = (int)tempJdItem["limitLevel"];
            tempVisitHumanType = (VisitHumanType)((int)tempJdItem["type"]);

            tempSellPriceInfo = new SellPriceInfo();
            tempSellPriceInfo.id = "sell_" + i;
            tempSellPriceInfo.count = (int)tempJdItem["count"];
            tempSellPriceInfo.price1 = (int)tempJdItem["price1"];
            tempSellPriceInfo.price2 = (int)tempJdItem["price2"];
            tempSellPriceInfo.price3 = (int)tempJdItem["price3"];
            tempSellPriceInfo.price4 = (int)tempJdItem["price4"];

            if (mSellDic.TryGetValue(tempVisitHumanType, out tempSellInfoList) && tempSellInfoList.Count > 0)
            {
                isFind = false;
                for (int j = 0; j != tempSellInfoList.Count; j++)
                {
                    if (tempSellInfoList[j].limitLevel == tempLimitLevel)
                    {
                        tempSellInfoList[j].mSellPriceInfoList.Add(tempSellPriceInfo);
                        isFind = true;
                        break;
                    }
                }

                if (!isFind)
                {
                    tempSellInfo = new SellInfo();
                    tempSellInfo.limitLevel = tempLimitLevel;
                    tempSellInfo.mSellPriceInfoList = new List<SellPriceInfo>();
                    tempSellInfo.mSellPriceInfoList.Add(tempSellPriceInfo);
                    tempSellInfoList.Add(tempSellInfo);
                }
            }
            else
            {
                tempSellInfo = new SellInfo();
                tempSellInfo.limitLevel = tempLimitLevel;
                tempSellInfo.mSellPriceInfoList = new List<SellPriceInfo>();
                tempSellInfo.mSellPriceInfoList.Add(tempSellPriceInfo);
                tempSellInfoList = new List<SellInfo>();
                tempSellInfoList.Add(tempSellInfo);
                mSellDic.Add(tempVisitHumanType, tempSellInfoList);
            }
        }

        //初始化卖出毒品规则信息
        SellTypeInfo tempSellTypeInfo = null;
        string tempStr = string.Empty;
        char[] splitCharArray = new char[] { ',' };
        mSellTypeInfoList.Clear();
        // Each entry gives a level and a comma list of WeedType numbers sellable from it; empty
        // parts are skipped.
        for (int i = 0; i <= WJManagers.Self.sellTypeMaxIndex; i++)
        {
            tempData = Config.GetString("sellType_" + i);
            tempJdItem = JsonMapper.ToObject<JsonData>(tempData);
            tempSellTypeInfo = new SellTypeInfo();
            tempSellTypeInfo.level = (int)tempJdItem["level"];
            tempStr = (string)tempJdItem["types"];
            string[] tempStrArray = tempStr.Split(splitCharArray, StringSplitOptions.RemoveEmptyEntries);
            tempSellTypeInfo.mWeedTypeList = new List<WeedType>();
            for (int j = 0; j < tempStrArray.Length; j++)
            {
                tempSellTypeInfo.mWeedTypeList.Add((WeedType)(int.Parse(tempStrArray[j])));
            }
            mSellTypeInfoList.Add(tempSellTypeInfo);
        }

        //初始化强攻界面
        CheckoutAttackInfo();

        // The attack screen copies the shop layout: out of view below, with the same clip center
        // and height.
        bottom_Attack.localPosition = new Vector3(bottom_Attack.localPosition.x, -viewportPixelHeight, bottom_Attack.localPosition.z);
        clipPanelTrans_Attack.localPosition = new Vector3(clipPanelTrans_Attack.localPosition.x, -(topHeight_Shop + relativeClipY * 0.5f), clipPanelTrans_Attack.localPosition.z);
        clipPanel_Attack.clipRange = new Vector4(0, 0, clipPanel_Attack.clipRange.z + (int)viewportPixelWidth - 640, relativeClipY);

        attack_Bg1.width = (int)viewportPixelWidth + 2;
        attack_Bg1.height = attack_Bg1.height + (int)viewportPixelHeight - 960;
        attack_Bg2.width = (int)viewportPixelWidth + 2;
        attack_Bg2.height = attack_Bg2.height + (int)viewportPixelHeight - 960;

        // The attack tween runs from y 0 to the viewport height. It plays forward to show the
        // screen and backward to hide it.
        mWJTweenPosition_Attack.fromValue = new Vector3(mWJTweenPosition_Attack.transform.localPosition.x, 0, mWJTweenPosition_Attack.transform.localPosition.z);
        mWJTweenPosition_Attack.toValue = new Vector3(mWJTweenPosition_Attack.transform.localPosition.x, viewportPixelHeight, mWJTweenPosition_Attack.transform.localPosition.z);

        AttackItem tempAttackItem = null;
        mAttackItemList.Clear();
        // Attack items reuse the shop's startPosY and are spaced by attackSpaceY.
        for (int i = 0; i < WJManagers.Self.attackModeMaxCount; i++)
        {
            tempAttackItem = ObjectPools.Self.GetNeedObject("AttackItem").GetComponent<AttackItem>();
            tempAttackItem.name = "AttackItem_" + i;

            //按照顺序初始化界面
            tempAttackItem.Init("AttackItem_" + i,
                clipPanel_Attack.transform,
                new Vector3(tempAttackItem.transform.localPosition.x, startPosY - i * attackSpaceY, tempAttackItem.transform.localPosition.z));

            mAttackItemList.Add(tempAttackItem);

            if (tempIndex != 0 && tempIndex % delayFrameCount == 0)
            {
                yield return null;
            }
            tempIndex++;
        }
        yield return null;
        // With the items built, this stops cooling and clears the attack labels if every slot has
        // already been used.
        CheckoutAttackTimes();
        yield return null;

        //初始化Visit物体
        mVisitItemList.Clear();
        VisitItem tempVisitItem = null;
        // One visitor slot per point, parented to rightSidePoint and starting at X visitItemFromX.
        for (int i = 0; i < visitItemPointArray.Length; i++)
        {
            tempVisitItem = ObjectPools.Self.GetNeedObject("VisitItem").GetComponent<VisitItem>();
            tempVisitItem.Init(rightSidePoint, new Vector3(visitItemFromX, visitItemPointArray[i].localPosition.y, visitItemPointArray[i].localPosition.z));
            mVisitItemList.Add(tempVisitItem);

            if (tempIndex != 0 && tempIndex % delayFrameCount == 0)
            {
                yield return null;
            }
            tempIndex++;
        }

        //获取当前玩家等级，经验信息
        curPlayerLevel = WJData.GetInt("curPlayerLevel", 1);
        // Besides the threshold, this call caches the per-action experience values for the saved
        // level.
        upgradeExp = GetUpgradeExp(curPlayerLevel).ToString();
        curExp = WJData.GetInt("curExp", 0).ToString();

        RefreshData();

        yield return null;

        //Visit规则开始运作
        isNormalVisit = true;
        // Normal visits start now with their first scheduled delay. Each special visitor starts
        // only if the player has reached its openLevel.
        curTime_NormalVisit = 0;
        GetVisitNextAppearTime(VisitHumanType.Pauper, ref duration_NormalVisit, ref leaveTime_NormalVisit);

        //判断特殊客户是否开启
        CheckoutAllSpecialVisitIsOpen();

        // Syncs the props Wupin_01 to Wupin_09, except 04, with their saved ownership.
        for(int i = 1; i < 10; i++)
        {
            if (i != 4)
            {
                CheckoutPropIsBuy("Wupin_" + WJManagers.Self.GetOXIndex(i));
            }
        }

        for (int i = 1; i <= WJManagers.Self.modeCount_Five; i++)
        {
            CheckoutCustomize("Customize_" + WJManagers.Self.GetOOXIndex(i));
        }

        yield return null;

        //初始化任务
        InitTask();

        // Keys of the desk amounts that get icons. The list has to be filled before the first
        // CheckoutMoneyAndWeedShowIcon call.
        moneyAndWeedKeyList.Clear();
        moneyAndWeedKeyList.Add("totalMoney");
        moneyAndWeedKeyList.Add("totalWeed1");
        moneyAndWeedKeyList.Add("totalWeed2");
        moneyAndWeedKeyList.Add("totalWeed3");
        moneyAndWeedKeyList.Add("totalWeed4");
        CheckoutMoneyAndWeedShowIcon();

        // The desk's home position is recorded after layout, and drops return it here.
        originPos_Desk = deskTrans.localPosition;

        // PlayerPrefs "PlayStory" is a one-shot flag: it is cleared, then the story panel plays.
        if (PlayerPrefs.GetInt("PlayStory", 0) == 1)
        {
            PlayerPrefs.SetInt("PlayStory", 0);
            Button_Anim_Story();
        }

        if(First.Self != null)
        {
            First.Self.Destroy();
        }

        Resources.UnloadUnusedAssets();

        yield return null;
        OpenUITouch();

        // The conditions carry the effect. Because || short-circuits, only the first special
        // visitor whose saved state is 1 (checked robber, then police, then alien) scrolls the
        // view right and reopens its sell panel.
        if (CheckoutSpecialVisitShowState(VisitHumanType.Robber)
            || CheckoutSpecialVisitShowState(VisitHumanType.Police)
            || CheckoutSpecialVisitShowState(VisitHumanType.Alien))
        {

        }

        WJManagers.Self.ShowCharboost();
    }

    /// <summary>
    /// 判断滑动是否在范围内
    /// </summary>
    /// <returns><c>true</c>, if move range was checkouted, <c>false</c> otherwise.</returns>
    private bool CheckoutMoveRange()
    {
        // Only the front's position is tested. At either limit both panels are set to the matching
        // pair of ends and false is returned; inside the range nothing changes.
        if (panel_Front.localPosition.x < minPosX_Front)
        {
            //运动距离达到极限矫正面板位置
            panel_Front.localPosition = new Vector3(minPosX_Front, panel_Front.localPosition.y, panel_Front.localPosition.z);
            panel_BG.localPosition = new Vector3(minPosX_BG, panel_BG.localPosition.y, panel_BG.localPosition.z);
            return false;
        }
        else if (panel_Front.localPosition.x > maxPosX_Front)
        {
            panel_Front.localPosition = new Vector3(maxPosX_Front, panel_Front.localPosition.y, panel_Front.localPosition.z);
            panel_BG.localPosition = new Vector3(maxPosX_BG, panel_BG.localPosition.y, panel_BG.localPosition.z);
            return false;
        }

        return true;
    }

    /// <summary>
    /// 检查是否自动滑动
    /// </summary>
    private void CheckoutIsAutoMove(int moveDir)
    {
        // A flick is a release between minCheckTime and maxCheckTime seconds after the press (0.1
        // and 0.3 by default) with at least minAutoMoveDistance world units of net X travel.
        tempTime_AutoMove = upTime_AutoMove - pressTime_AutoMove;
        if (tempTime_AutoMove >= minCheckTime && tempTime_AutoMove <= maxCheckTime && Mathf.Abs(upPosX_AutoMove - pressPosX_AutoMove) >= minAutoMoveDistance)
        {
            if (moveDir == 1)
            {
                // For a flick to the left, the front moves bgAutoMoveDistance toward its min, or
                // less if the limit is closer, and the background moves that distance times
                // moveFactor. Near the end the background instead moves exactly to its own limit.
                // Example: front at 100 and min -900: 1000 ≥ 320, so the front goes to -220.
                float moveDis = Mathf.Abs(panel_Front.localPosition.x - minPosX_Front);
                if (moveDis < bgAutoMoveDistance)
                {
                    autoMoveDis = -moveDis;
                    autoMoveDis_BG = -Mathf.Abs(panel_BG.localPosition.x - minPosX_BG);
                }
                else
                {
                    autoMoveDis = -bgAutoMoveDistance;
                    autoMoveDis_BG = autoMoveDis * moveFactor;
                }
            }
            else if (moveDir == 2)
            {
                // A flick to the right mirrors the left case toward the max limits.
                float moveDis = Mathf.Abs(panel_Front.localPosition.x - maxPosX_Front);
                if (moveDis < bgAutoMoveDistance)
                {
                    autoMoveDis = moveDis;
                    autoMoveDis_BG = Mathf.Abs(panel_BG.localPosition.x - maxPosX_BG);
                }
                else
                {
                    autoMoveDis = bgAutoMoveDistance;
                    autoMoveDis_BG = autoMoveDis * moveFactor;
                }
            }

            // Both tweens run over duration_AutoMove, and a new drag stops them.
            mWJTweenPosition_Panel_Front.Play(panel_Front.localPosition, new Vector3(panel_Front.localPosition.x + autoMoveDis, panel_Front.localPosition.y, panel_Front.localPosition.z), duration_AutoMove);
            mWJTweenPosition_Panel_BG.Play(panel_BG.localPosition, new Vector3(panel_BG.localPosition.x + autoMoveDis_BG, panel_BG.localPosition.y, panel_BG.localPosition.z), duration_AutoMove);
        }
    }

    /// <summary>
    /// The left button sends both panels to their max positions (the left end); the right button
    /// sends them to their min positions.
    /// </summary>
    public void Button_ToLeftPos()
    {
        StartCoroutine(Move(false));
    }

    public void Button_ToRightPos()
    {
        StartCoroutine(Move(true));
    }

    /// <summary>
    /// Button_Shop and Button_Shop_Back both toggle the shop through ShowShop; only the sound
    /// differs.
    /// </summary>
    public void Button_Shop()
    {
        StartCoroutine(ShowShop(curShopMode));
        WJMusics.Self.Play(SoundId.sound_15);
    }

    public void Button_Shop_Back()
    {
        StartCoroutine(ShowShop(curShopMode));
        WJMusics.Self.Play(SoundId.sound_30);
    }

    /// <summary>
    /// Picks the category, then toggles the shop open or closed.
    /// </summary>
    public void Button_Shop(ShopMode tempShopMode)
    {
        curShopMode = tempShopMode;
        StartCoroutine(ShowShop(curShopMode));
    }

    /// <summary>
    /// Category buttons. ShowShopItem does nothing when the requested category is already shown.
    /// </summary>
    public void Button_One()
    {
        ShowShopItem(ShopMode.Watering);
    }

    public void Button_Two()
    {
        ShowShopItem(ShopMode.Seed);
    }

    public void Button_Three()
    {
        ShowShopItem(ShopMode.Pot);
    }

    public void Button_Four()
    {
        ShowShopItem(ShopMode.Ferts);
    }

    public void Button_Five()
    {
        ShowShopItem(ShopMode.Customize);
    }

    public void Button_Six()
    {
        ShowShopItem(ShopMode.Vinly);
    }

    public void Button_Rate()
    {
        // Only logs the request.
        Debug.Log("玩家评论");
    }

    public void Button_Facebook()
    {
        WJManagers.Self.Button_FaceBook();
    }

    /// <summary>
    /// Shows a message in the middle note panel with a sound; Button_Hide_Middle_Note hides it.
    /// </summary>
    private void Show_Middle_Note(string text)
    {
        label_Middle_Note.text = text;
        if (!panel_Middle_Note.activeSelf)
        {
            panel_Middle_Note.SetActive(true);
        }
        WJMusics.Self.Play(SoundId.sound_24);
    }

    public void Button_Hide_Middle_Note()
    {
        if (panel_Middle_Note.activeSelf)
        {
            panel_Middle_Note.SetActive(false);
        }
    }

    /// <summary>
    /// Tweens both panels to one end over autoMoveDuration and keeps touch blocked until 0.05 s
    /// after the tween ends.
    /// </summary>
    private IEnumerator Move(bool isToRight)
    {
        WJMusics.Self.Play(SoundId.sound_25);

        CloseUITouch();
        if (isToRight)
        {
            mWJTweenPosition_Panel_BG.Play(panel_BG.localPosition, new Vector3(minPosX_BG, panel_BG.localPosition.y, panel_BG.localPosition.z), autoMoveDuration);
            mWJTweenPosition_Panel_Front.Play(panel_Front.localPosition, new Vector3(minPosX_Front, panel_Front.localPosition.y, panel_Front.localPosition.z), autoMoveDuration);
        }
        else
        {
            mWJTweenPosition_Panel_BG.Play(panel_BG.localPosition, new Vector3(maxPosX_BG, panel_BG.localPosition.y, panel_BG.localPosition.z), autoMoveDuration);
            mWJTweenPosition_Panel_Front.Play(panel_Front.localPosition, new Vector3(maxPosX_Front, panel_Front.localPosition.y, panel_Front.localPosition.z), autoMoveDuration);
        }

        yield return new WaitForSeconds(autoMoveDuration + 0.05f);
        OpenUITouch();
    }

    private void ShowShopItem(ShopMode mShopMode)
    {
        // On a category switch the clip offset is reset, the old panel is hidden, and the old
        // button sprite takes its "_P" variant, for example "bg_Seed_N" becomes "bg_Seed_P". The
        // new button becomes "bg_<Mode>_N".
        if (curShopMode != mShopMode)
        {
            //重置Clip位置和范围
            clipPanel.transform.localPosition = new Vector3(clipPanel.transform.localPosition.x, 0, clipPanel.transform.localPosition.z);
            clipPanel.clipRange = new Vector4(0, 0, clipPanel.clipRange.z, clipPanel.clipRange.w);

            if (curShopPanelObj.activeSelf)
            {
                curShopPanelObj.SetActive(false);
            }
            curShopSprite.spriteName = curShopSprite.spriteName.Substring(0, curShopSprite.spriteName.LastIndexOf('_')) + "_P";
            curShopSprite.MakePixelPerfect();

            curShopMode = mShopMode;
            switch (mShopMode)
            {
                case ShopMode.Watering:
                    curShopPanelObj = panel_One;
                    curShopSprite = sprite_button_One;
                    break;
                case ShopMode.Seed:
                    curShopPanelObj = panel_Two;
                    curShopSprite = sprite_button_Two;
                    break;
                case ShopMode.Pot:
                    curShopPanelObj = panel_Three;
                    curShopSprite = sprite_button_Three;
                    break;
                case ShopMode.Ferts:
                    curShopPanelObj = panel_Four;
                    curShopSprite = sprite_button_Four;
                    break;
                case ShopMode.Customize:
                    curShopPanelObj = panel_Five;
                    curShopSprite = sprite_button_Five;
                    break;
                case ShopMode.Vinly:
                    curShopPanelObj = panel_Six;
                    curShopSprite = sprite_button_Six;
                    break;
            }
            curShopSprite.spriteName = "bg_" + mShopMode.ToString() + "_N";
            curShopSprite.MakePixelPerfect();

            // The Vinly list is shown only when WJData "Wupin_05" is 1; otherwise the lock panel
            // appears instead. Every other category hides the lock panel. Showing a list re-checks
            // each item's unlock state.
            if (mShopMode == ShopMode.Vinly)
            {
                int tempUnlock = WJData.GetInt("Wupin_05", 0);
                if (tempUnlock == 1)
                {
                    if (!curShopPanelObj.activeSelf)
                    {
                        curShopPanelObj.SetActive(true);
                    }

                    if (mShopItemDic.TryGetValue(mShopMode, out tempShopItemList))
                    {
                        for (int i = 0; i != tempShopItemList.Count; i++)
                        {
                            tempShopItemList[i].CheckIsUnlock();
                        }
                    }
                }
                else
                {
                    if (!panel_lock_Vinly.activeSelf)
                    {
                        panel_lock_Vinly.SetActive(true);
                    }
                }
            }
            else
            {
                if (panel_lock_Vinly.activeSelf)
                {
                    panel_lock_Vinly.SetActive(false);
                }

                if (!curShopPanelObj.activeSelf)
                {
                    curShopPanelObj.SetActive(true);
                }

                if (mShopItemDic.TryGetValue(mShopMode, out tempShopItemList))
                {
                    for (int i = 0; i != tempShopItemList.Count; i++)
                    {
                        tempShopItemList[i].CheckIsUnlock();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each call flips isShowShop. Opening slides the shop up to the viewport height with SpeedDown
    /// easing and shows the category list. Closing slides it back to 0 with SpeedUp, then hides the
    /// list and gives its button the "_P" sprite once the tween ends.
    /// </summary>
    private IEnumerator ShowShop(ShopMode mShopMode)
    {
        CloseUITouch();
        isShowShop = !isShowShop;
        Vector3 fromPos = mWJTweenPosition_Shop.transform.localPosition;
        Vector3 toPos = new Vector3(mWJTweenPosition_Shop.transform.localPosition.x, 0, mWJTweenPosition_Shop.transform.localPosition.z);

        switch (mShopMode)
        {
            case ShopMode.Watering:
                tempObj = panel_One;
                curShopSprite = sprite_button_One;
                break;
            case ShopMode.Seed:
                tempObj = panel_Two;
                curShopSprite = sprite_button_Two;
                break;
            case ShopMode.Pot:
                tempObj = panel_Three;
                curShopSprite = sprite_button_Three;
                break;
            case ShopMode.Ferts:
                tempObj = panel_Four;
                curShopSprite = sprite_button_Four;
                break;
            case ShopMode.Customize:
                tempObj = panel_Five;
                curShopSprite = sprite_button_Five;
                break;
            case ShopMode.Vinly:
                tempObj = panel_Six;
                curShopSprite = sprite_button_Six;
                break;
        }
        // ShowShopItem relies on curShopPanelObj and curShopSprite, so they are refreshed on every
        // call, open or close.
        curShopPanelObj = tempObj;



        if (isShowShop)
        {
            toPos = new Vector3(toPos.x, viewportPixelHeight, toPos.z);

            mWJTweenPosition_Shop.method = WJTweener.Method.SpeedDown;

            curShopSprite.spriteName = "bg_" + mShopMode.ToString() + "_N";
            curShopSprite.MakePixelPerfect();
            if (mShopMode == ShopMode.Vinly)
            {
                int tempUnlock = WJData.GetInt("Wupin_05", 0);
                if (tempUnlock == 1)
                {
                    if (!tempObj.activeSelf)
                    {
                        tempObj.SetActive(true);
                    }

                    if (mShopItemDic.TryGetValue(mShopMode, out tempShopItemList))
                    {
                        for (int i = 0; i != tempShopItemList.Count; i++)
                        {
                            tempShopItemList[i].CheckIsUnlock();
                        }
                    }
                }
                else
                {
                    if (!panel_lock_Vinly.activeSelf)
                    {
                        panel_lock_Vinly.SetActive(true);
                    }
                }
            }
            else
            {
                if (panel_lock_Vinly.activeSelf)
                {
                    panel_lock_Vinly.SetActive(false);
                }

                if (!tempObj.activeSelf)
                {
                    tempObj.SetActive(true);
                }

                if (mShopItemDic.TryGetValue(mShopMode, out tempShopItemList))
                {
                    for (int i = 0; i != tempShopItemList.Count; i++)
                    {
                        tempShopItemList[i].CheckIsUnlock();
                    }
                }
            }
        }
        else
        {
            mWJTweenPosition_Shop.method = WJTweener.Method.SpeedUp;
        }

        mWJTweenPosition_Shop.Play(fromPos, toPos, moveShopDuration);

        // The extra 0.05 s makes sure the tween has finished before the panel is hidden and touch
        // reopens.
        yield return new WaitForSeconds(moveShopDuration + 0.05f);
        if (!isShowShop)
        {
            curShopSprite.spriteName = curShopSprite.spriteName.Substring(0, curShopSprite.spriteName.LastIndexOf('_')) + "_P";
            curShopSprite.MakePixelPerfect();
            if (tempObj.activeSelf)
            {
                tempObj.SetActive(false);
            }
        }
        OpenUITouch();
    }

    /// <summary>
    /// 购买商店物品
    /// </summary>
    /// <param name="mShopItem">Item物体.</param>
    public void Click(ShopItem mShopItem, ShopMode tempShopMode)
    {
        // A pot first needs a free slot (a pot with PotId "None"); other items must be below
        // shopItemMaxCount. CheckoutPriceIsEnough also takes the money, so it runs only after
        // those checks pass. Too little money opens the purchase panel instead.
        if (tempShopMode == ShopMode.Pot)
        {
            PotItem tempPotItem = null;
            if (CheckoutEmptyPotItem(ref tempPotItem))
            {
                if (CheckoutPriceIsEnough(mShopItem.Id))
                {
                    // totalPotCount is the number of opened pot slots. It starts at 1 and stops at
                    // potTotalCount.
                    int totalPotCount = WJData.GetInt("totalPotCount", 1);
                    if (totalPotCount < WJManagers.Self.potTotalCount)
                    {
                        totalPotCount += 1;
                        totalPotCount = Mathf.Clamp(totalPotCount, 1, WJManagers.Self.potTotalCount);
                        WJData.SetInt("totalPotCount", totalPotCount);
                    }

                    //激活Pot
                    if (!tempPotItem.IsOpen)
                    {
                        tempPotItem.Open();
                    }

                    tempPotItem.SetPot(mShopItem.Id);
                    Self.TaskTrace(TastType.Buy, mShopItem.Id);

                    WJMusics.Self.Play(SoundId.sound_29);
                }
                else
                {
                    Button_BuyMoney();
                }
            }
            else
            {
                // With no free pot, the note is shown and nothing is charged.
                Show_Middle_Note("Not enough space in the room.");
            }
        }
        else
        {
            // The max count is checked per stored id; for a water bundle that is the target
            // water's count.
            if (CheckoutIsOutOfMaxCount(mShopItem.Id))
            {
                Show_Middle_Note("Unfortunately, You can have " + WJManagers.Self.shopItemMaxCount + " property at most.");
            }
            else
            {
                if (CheckoutPriceIsEnough(mShopItem.Id))
                {
                    if (tempShopMode == ShopMode.Watering)
                    {
                        BuyWater(mShopItem.Id);
                    }
                    else if (tempShopMode == ShopMode.Seed)
                    {
                        BuySeed(mShopItem.Id);
                    }
                    else if (tempShopMode == ShopMode.Ferts)
                    {
                        BuyFerts(mShopItem.Id);
                    }
                    else if (tempShopMode == ShopMode.Customize)
                    {
                        BuyCustomize(mShopItem.Id);
                    }
                    else if (tempShopMode == ShopMode.Vinly)
                    {
                        BuyVinly(mShopItem.Id);
                    }

                    Self.TaskTrace(TastType.Buy, mShopItem.Id);

                    WJMusics.Self.Play(SoundId.sound_29);
                }
                else
                {
                    Button_BuyMoney();
                }
            }
        }
    }

    /// <summary>
    /// 购买金钱
    /// </summary>
    /// <param name="buyId">Buy identifier.</param>
    public void BuyMoney(string buyId)
    {
        // The product id equals the buy id. This class only starts the query; BuyMoneySuccess
        // applies a completed purchase.
        BuyProduct(GetProductId(buyId), buyId);
    }

    private string GetProductId(string buyId)
    {
        return buyId;
    }

    private void BuyProduct(string productId, string buyId)
    {
        // Both ids are kept in WJSystem so other code can read them after the query returns.
        WJSystem.BuyId = buyId;
        WJSystem.ProductId = productId;
        string[] skus = {
            productId
        };
        GoogleIAB.queryInventory(skus);
    }



    public void BuyMoneySuccess(string buyId)
    {
        // "buy_00" buys a level: experience resets to 0 and the level rises by one, capped at
        // maxPlayerLevel. Any other id adds its config "gets" amount to desk money with a "+"
        // note.
        if (buyId.Equals("buy_00"))
        {
            WJData.SetInt("curExp", 0);
            curPlayerLevel = WJData.GetInt("curPlayerLevel", 1);
            curPlayerLevel += 1;
            curPlayerLevel = Mathf.Clamp(curPlayerLevel, 1, WJManagers.Self.maxPlayerLevel);
            WJData.SetInt("curPlayerLevel", curPlayerLevel);
            mUpgradePanel.Play();
            curExp = "0";
            upgradeExp = GetUpgradeExp(curPlayerLevel).ToString();
            RefreshData();

            mSellPanel.Button_Hide_Alien();

            WJMusics.Self.Play(SoundId.sound_29);
        }
        else
        {
            tempData = Config.GetString(buyId);
            tempJdItem = JsonMapper.ToObject<JsonData>(tempData);
            tempCount = (int)tempJdItem["gets"];

            //弹出提示
            Effect_Note_0 tempEffect_Note_0 = ObjectManagers.GetSingleEffect("Effect_Note_0") as Effect_Note_0;
            tempEffect_Note_0.Init(null, effectParent_BuyMoney, Vector3.zero);
            tempEffect_Note_0.Play("+", tempCount);

            SetMoney(tempCount);

            WJMusics.Self.Play(SoundId.sound_29);
        }
    }

    /// <summary>
    /// Returns true when the owned count already reaches shopItemMaxCount, and writes that cap back
    /// under the id. Water bundles are checked against the water they convert into, and a
    /// never-stored Seed_001 counts as 1.
    /// </summary>
    private bool CheckoutIsOutOfMaxCount(string id)
    {
        //水的组合包检测它换成的水
        if (id.StartsWith(ShopMode.Watering.ToString()))
        {
            tempJdItem = JsonMapper.ToObject<JsonData>(Config.GetString(id));
            id = ((string)tempJdItem["swapId"]).Equals("None") ? id : (string)tempJdItem["swapId"];
        }
        //Seed_001默认有1个
        tempCount = id.Equals("Seed_001") ? WJData.GetInt("Seed_001", 1) : WJData.GetInt(id);
        if (tempCount >= WJManagers.Self.shopItemMaxCount)
        {
            tempCount = WJManagers.Self.shopItemMaxCount;
            WJData.SetInt(id, tempCount);

            return true;
        }
        return false;
    }

    /// <summary>
    /// Checks and pays in one call. If desk plus safe money is short it returns false and changes
    /// nothing; otherwise it takes the price from the desk first. Example: price 500, desk 300,
    /// safe 400 leaves the desk at 0 and the safe at 200. Icons, labels and a "-price" note follow.
    /// </summary>
    private bool CheckoutPriceIsEnough(string id)
    {
        itemPrice = GetShopItemPrice(id);
        totalMoney = WJData.GetInt("totalMoney", 0);
        safeMoney = WJData.GetInt("safeMoney", 0);

        if (itemPrice > totalMoney + safeMoney)
        {
            return false;
        }
        else
        {
            if (totalMoney < itemPrice)
            {
                safeMoney = safeMoney - (itemPrice - totalMoney);
                WJData.SetInt("totalMoney", 0);
                WJData.SetInt("safeMoney", safeMoney);
            }
            else
            {
                totalMoney = totalMoney - itemPrice;
                WJData.SetInt("totalMoney", totalMoney);
            }
        }

        CheckoutMoneyAndWeedShowIcon();
        RefreshData();

        //弹出提示
        Effect_Note_0 tempEffect_Note_0 = ObjectManagers.GetSingleEffect("Effect_Note_0") as Effect_Note_0;
        tempEffect_Note_0.Init(null, shopEffectParentTrans, shopEffectPoint.localPosition);
        tempEffect_Note_0.Play("-", itemPrice);

        return true;
    }

    /// <summary>
    /// A positive or zero amount is added to the desk, and the new desk + safe total goes to Count
    /// tasks. A negative amount is spent desk first and fails without change when short. Example:
    /// -250 with desk 100 and safe 400 leaves the desk at 0 and the safe at 250.
    /// </summary>
    public bool SetMoney(int money)
    {
        if (money < 0)
        {
            totalMoney = WJData.GetInt("totalMoney", 0);
            safeMoney = WJData.GetInt("safeMoney", 0);
            money = Mathf.Abs(money);
            if (money > totalMoney + safeMoney)
            {
                return false;
            }
            else
            {
                if (totalMoney < money)
                {
                    money -= totalMoney;
                    safeMoney = safeMoney - money;
                    WJData.SetInt("totalMoney", 0);
                    WJData.SetInt("safeMoney", safeMoney);
                }
                else
                {
                    totalMoney = totalMoney - money;
                    WJData.SetInt("totalMoney", totalMoney);
                }

                CheckoutMoneyAndWeedShowIcon();
                RefreshData();

                return true;
            }
        }
        else
        {
            totalMoney = WJData.GetInt("totalMoney", 0);
            totalMoney = totalMoney + money;
            WJData.SetInt("totalMoney", totalMoney);

            CheckoutMoneyAndWeedShowIcon();
            RefreshData();

            Self.TaskTrace(TastType.Count, "Money", totalMoney + WJData.GetInt("safeMoney", 0));

            return true;
        }
    }

    /// <summary>
    /// Reads "price" from the item's JSON config, overwriting tempData and tempJdItem as it does.
    /// </summary>
    private int GetShopItemPrice(string id)
    {
        tempData = Config.GetString(id);
        tempJdItem = JsonMapper.ToObject<JsonData>(tempData);
        return (int)tempJdItem["price"];
    }

    /// <summary>
    /// Applies the same desk-then-safe rule as SetMoney, for one weed type. Zero returns true
    /// without touching storage. Example: -30 of Weed2 with 10 on the desk and 50 in the safe
    /// leaves 0 and 30.
    /// </summary>
    public bool SetWeed(WeedType type, int count)
    {
        switch (type)
        {
            case WeedType.Weed1:
                tempWeedKey = "totalWeed1";
                tempSafeWeedKey = "safeWeed1";
                break;
            case WeedType.Weed2:
                tempWeedKey = "totalWeed2";
                tempSafeWeedKey = "safeWeed2";
                break;
            case WeedType.Weed3:
                tempWeedKey = "totalWeed3";
                tempSafeWeedKey = "safeWeed3";
                break;
            case WeedType.Weed4:
                tempWeedKey = "totalWeed4";
                tempSafeWeedKey = "safeWeed4";
                break;
        }
        if (count == 0)
        {
            return true;
        }
        else if (count < 0)
        {
            count = Mathf.Abs(count);

            totalWeed = WJData.GetInt(tempWeedKey, 0);
            safeWeed = WJData.GetInt(tempSafeWeedKey, 0);

            if (totalWeed + safeWeed < count)
            {
                return false;
            }
            else
            {
                if (totalWeed < count)
                {
                    count -= totalWeed;
                    safeWeed = safeWeed - count;
                    WJData.SetInt(tempWeedKey, 0);
                    WJData.SetInt(tempSafeWeedKey, safeWeed);
                }
                else
                {
                    WJData.SetInt(tempWeedKey, totalWeed - count);
                }

                CheckoutMoneyAndWeedShowIcon();
                RefreshData();

                return true;
            }
        }
        else
        {
            totalWeed = WJData.GetInt(tempWeedKey, 0);
            WJData.SetInt(tempWeedKey, totalWeed + count);

            CheckoutMoneyAndWeedShowIcon();
            RefreshData();

            // Count tasks receive the new total including the safe, keyed by the type name, for
            // example "Weed2".
            Self.TaskTrace(TastType.Count, type.ToString(), totalWeed + count + WJData.GetInt(tempSafeWeedKey, 0));

            return true;
        }
    }

    /// <summary>
    /// Clears both the desk and safe stock of all four weeds and saves at once.
    /// </summary>
    public void ClearAllOfTheWeeds()
    {
        WJData.SetInt("totalWeed1", 0);
        WJData.SetInt("safeWeed1", 0);
        WJData.SetInt("totalWeed2", 0);
        WJData.SetInt("safeWeed2", 0);
        WJData.SetInt("totalWeed3", 0);
        WJData.SetInt("safeWeed3", 0);
        WJData.SetInt("totalWeed4", 0);
        WJData.SetInt("safeWeed4", 0);
        WJData.SaveData();
        RefreshData();
    }

    /// <summary>
    /// Stages use only the desk amount. Money of 300 or less is stage 0, 301 to 400 stage 1, 401 to
    /// 800 stage 2 and above 800 stage 3; weed uses 25, 26 to 40, 41 to 80 and above 80. Example:
    /// 350 desk money shows "Icon_Money_1". Zero or less hides the icon.
    /// </summary>
    private void CheckoutMoneyAndWeedShowIcon()
    {
        for (int i = 0; i != moneyAndWeedKeyList.Count; i++)
        {
            tempCount = WJData.GetInt(moneyAndWeedKeyList[i], 0);
            switch (moneyAndWeedKeyList[i])
            {
                case "totalMoney":
                    tempIcon = icon_Money;
                    tempIconName = "Icon_Money";
                    break;
                case "totalWeed1":
                    tempIcon = icon_Weed1;
                    tempIconName = "Icon_Weed1";
                    break;
                case "totalWeed2":
                    tempIcon = icon_Weed2;
                    tempIconName = "Icon_Weed2";
                    break;
                case "totalWeed3":
                    tempIcon = icon_Weed3;
                    tempIconName = "Icon_Weed3";
                    break;
                case "totalWeed4":
                    tempIcon = icon_Weed4;
                    tempIconName = "Icon_Weed4";
                    break;
            }
            if (tempCount > 0)
            {
                if (moneyAndWeedKeyList[i].Equals("totalMoney"))
                {
                    if (tempCount <= 300)
                    {
                        tempIconName = tempIconName + "_" + 0;
                    }
                    else if (tempCount >= 301 && tempCount <= 400)
                    {
                        tempIconName = tempIconName + "_" + 1;
                    }
                    else if (tempCount >= 401 && tempCount <= 800)
                    {
                        tempIconName = tempIconName + "_" + 2;
                    }
                    else if (tempCount > 800)
                    {
                        tempIconName = tempIconName + "_" + 3;
                    }
                }
                else
                {
                    if (tempCount <= 25)
                    {
                        tempIconName = tempIconName + "_" + 0;
                    }
                    else if (tempCount >= 26 && tempCount <= 40)
                    {
                        tempIconName = tempIconName + "_" + 1;
                    }
                    else if (tempCount >= 41 && tempCount <= 80)
                    {
                        tempIconName = tempIconName + "_" + 2;
                    }
                    else if (tempCount > 80)
                    {
                        tempIconName = tempIconName + "_" + 3;
                    }
                }

                tempIcon.spriteName = tempIconName;
                tempIcon.MakePixelPerfect();
                if (!tempIcon.gameObject.activeSelf)
                {
                    tempIcon.gameObject.SetActive(true);
                }
            }
            else
            {
                if (tempIcon.gameObject.activeSelf)
                {
                    tempIcon.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Moves every desk amount onto its safe key and hides the desk icons. The labels already show
    /// desk + safe, so their numbers stay the same.
    /// </summary>
    private void DeskInfoInToSafeBox()
    {
        tempCount = WJData.GetInt("totalMoney", 0);
        WJData.SetInt("safeMoney", tempCount + WJData.GetInt("safeMoney", 0));
        WJData.SetInt("totalMoney", 0);

        tempCount = WJData.GetInt("totalWeed1", 0);
        WJData.SetInt("safeWeed1", tempCount + WJData.GetInt("safeWeed1", 0));
        WJData.SetInt("totalWeed1", 0);

        tempCount = WJData.GetInt("totalWeed2", 0);
        WJData.SetInt("safeWeed2", tempCount + WJData.GetInt("safeWeed2", 0));
        WJData.SetInt("totalWeed2", 0);

        tempCount = WJData.GetInt("totalWeed3", 0);
        WJData.SetInt("safeWeed3", tempCount + WJData.GetInt("safeWeed3", 0));
        WJData.SetInt("totalWeed3", 0);

        tempCount = WJData.GetInt("totalWeed4", 0);
        WJData.SetInt("safeWeed4", tempCount + WJData.GetInt("safeWeed4", 0));
        WJData.SetInt("totalWeed4", 0);

        if (icon_Money.gameObject.activeSelf)
        {
            icon_Money.gameObject.SetActive(false);
        }
        if (icon_Weed1.gameObject.activeSelf)
        {
            icon_Weed1.gameObject.SetActive(false);
        }
        if (icon_Weed2.gameObject.activeSelf)
        {
            icon_Weed2.gameObject.SetActive(false);
        }
        if (icon_Weed3.gameObject.activeSelf)
        {
            icon_Weed3.gameObject.SetActive(false);
        }
        if (icon_Weed4.gameObject.activeSelf)
        {
            icon_Weed4.gameObject.SetActive(false);
        }

        deskTrans.localPosition = originPos_Desk;
    }

    /// <summary>
    /// Shows the prop object when WJData holds 1 under its id and hides it otherwise. When Wupin_03
    /// is shown, the playback animation is also hidden.
    /// </summary>
    public void CheckoutPropIsBuy(string propId)
    {
        switch (propId)
        {
            case "Wupin_01":
                tempObj = obj_Wupin_01;
                break;
            case "Wupin_02":
                tempObj = obj_Wupin_02;
                break;
            case "Wupin_03":
                tempObj = obj_Wupin_03;
                break;
            case "Wupin_05":
                tempObj = obj_Wupin_05;
                break;
            case "Wupin_06":
                tempObj = obj_Wupin_06;
                break;
            case "Wupin_07":
                tempObj = obj_Wupin_07;
                break;
            case "Wupin_08":
                tempObj = obj_Wupin_08;
                break;
            case "Wupin_09":
                tempObj = obj_Wupin_09;
                break;
        }
        if (WJData.GetInt(propId, 0) == 1)
        {
            if (!tempObj.activeSelf)
            {
                tempObj.SetActive(true);
            }
            if (tempObj == obj_Wupin_03 && anim_Wupin_03.activeSelf)
            {
                anim_Wupin_03.SetActive(false);
            }
        }
        else
        {
            if (tempObj.activeSelf)
            {
                tempObj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Reloads level and experience from WJData and redraws the labels and bar. The GetUpgradeExp
    /// call also re-caches the per-action experience values. Example: 30 of 120 experience gives
    /// fillAmount 0.25.
    /// </summary>
    public void RefreshData()
    {
        curPlayerLevel = WJData.GetInt("curPlayerLevel", 1);
        tempCurExp = WJData.GetInt("curExp", 0);
        tempMaxExp = GetUpgradeExp(curPlayerLevel);

        label_TotalMoney.text = (WJData.GetInt("totalMoney", 0) + WJData.GetInt("safeMoney", 0)).ToString();
        label_TotalWeed1.text = (WJData.GetInt("totalWeed1", 0) + WJData.GetInt("safeWeed1", 0)).ToString();
        label_TotalWeed2.text = (WJData.GetInt("totalWeed2", 0) + WJData.GetInt("safeWeed2", 0)).ToString();
        label_TotalWeed3.text = (WJData.GetInt("totalWeed3", 0) + WJData.GetInt("safeWeed3", 0)).ToString();
        label_TotalWeed4.text = (WJData.GetInt("totalWeed4", 0) + WJData.GetInt("safeWeed4", 0)).ToString();

        label_CurLevel.text = "Level " + curPlayerLevel;
        label_CurExp.text = tempCurExp + " / " + tempMaxExp;

        //商店界面中的金钱
        label_TotalMoney_Shop.text = label_TotalMoney.text;

        //进度条
        levelSprite.fillAmount = tempCurExp * 1f / tempMaxExp;
    }



    /// <summary>
    /// A level-up happens when the sum reaches upgradeExp, and the excess is dropped rather than
    /// carried over. Example: need 100, have 90, add 25 gives one more level and 0 experience. The
    /// level stops at maxPlayerLevel, but experience still resets there. WJData is saved at once
    /// only on a level-up.
    /// </summary>
    public void AddExp(int exp)
    {
        isUpgradeSuccess = false;
        tempExp = int.Parse(curExp) + exp;
        if (tempExp >= int.Parse(upgradeExp))
        {
            //玩家升级
            curPlayerLevel = WJData.GetInt("curPlayerLevel", 1);
            curPlayerLevel += 1;
            curPlayerLevel = Mathf.Clamp(curPlayerLevel, 1, WJManagers.Self.maxPlayerLevel);
            WJData.SetInt("curPlayerLevel", curPlayerLevel);
            mUpgradePanel.Play();

            upgradeExp = GetUpgradeExp(curPlayerLevel).ToString();
            tempExp = 0;
            isUpgradeSuccess = true;
        }

        curExp = tempExp.ToString();
        WJData.SetInt("curExp", tempExp);
        if (isUpgradeSuccess)
        {
            WJData.SaveData();
        }
        RefreshData();
    }

    /// <summary>
    /// Reads "exp_&lt;level&gt;" from config, caches the four per-action values as a side effect
    /// and returns the experience needed to leave that level.
    /// </summary>
    public int GetUpgradeExp(int playerLevel)
    {
        string data = Config.GetString("exp_" + playerLevel);
        JsonData jd = JsonMapper.ToObject<JsonData>(data);
        getExp1 = jd["getExp1"].ToString();
        getExp2 = jd["getExp2"].ToString();
        getExp3 = jd["getExp3"].ToString();
        getExp4 = jd["getExp4"].ToString();
        return (int)jd["upgradeExp"];
    }

    /// <summary>
    /// Task experience is 0. Other types take their cached base, add 1 for Collect when Wupin_07 is
    /// owned, then multiply by expFactor and truncate. Example: base 3 with Wupin_07 while a 1.5
    /// record plays gives (3 + 1) * 1.5 = 6.
    /// </summary>
    public int GetItemExp(ExpType mExpType)
    {
        if (mExpType == ExpType.Task)
        {
            tempExp = 0;
        }
        else
        {
            switch (mExpType)
            {
                case ExpType.Collect:
                    tempExp = int.Parse(getExp1);
                    break;
                case ExpType.Smoke0:
                    tempExp = int.Parse(getExp2);
                    break;
                case ExpType.Smoke1:
                    tempExp = int.Parse(getExp3);
                    break;
                case ExpType.Sell:
                    tempExp = int.Parse(getExp4);
                    break;
            }
            if (mExpType == ExpType.Collect)
            {
                if (WJData.GetInt("Wupin_07", 0) == 1)
                {
                    tempExp += 1;
                }
            }
            tempExp = (int)(tempExp * float.Parse(expFactor));
        }
        return tempExp;
    }

    /// <summary>
    /// Zeroes experience in storage and in memory without redrawing the labels.
    /// </summary>
    public void ReduceCurExp()
    {
        WJData.SetInt("curExp", 0);
        curExp = "0";
    }

    /// <summary>
    /// A bundle (swapId not "None") adds swapCount units of its target water instead of one unit,
    /// and uses the target's water value. Stock is capped at shopItemMaxCount. Example: a bundle of
    /// 5 into a water with 8 owned and a cap of 10 stores 10. The water's indicator is updated or
    /// created, and the bought water becomes selected.
    /// </summary>
    private void BuyWater(string waterId)
    {
        tempData = Config.GetString(waterId);
        tempJdItem = JsonMapper.ToObject<JsonData>(tempData);
        swapId = (string)tempJdItem["swapId"];
        swapCount = (int)tempJdItem["swapCount"];
        tempWater = (int)tempJdItem["water"];
        tempCount = 1;
        if (!swapId.Equals("None"))
        {
            waterId = swapId;
            tempCount = swapCount;

            tempData = Config.GetString(swapId);
            tempJdItem = JsonMapper.ToObject<JsonData>(tempData);
            tempWater = (int)tempJdItem["water"];
        }
        tempCount = tempCount + WJData.GetInt(waterId, 0);
        tempCount = tempCount > WJManagers.Self.shopItemMaxCount ? WJManagers.Self.shopItemMaxCount : tempCount;
        WJData.SetInt(waterId, tempCount);
        if (mWaterDic.TryGetValue(waterId, out tempEffect_UI_Water))
        {
            tempEffect_UI_Water.SetInfo(waterId, tempCount, tempWater);
        }
        else
        {
            tempEffect_UI_Water = ObjectManagers.GetSingleEffect("Effect_UI_Water") as Effect_UI_Water;
            tempEffect_UI_Water.Init(null, leftAreaTrans,
                new Vector3(leftAreaBeginPoint.localPosition.x, leftAreaBeginPoint.localPosition.y - (localIndex++) * leftAreaSpaceY, leftAreaBeginPoint.localPosition.z));
            tempEffect_UI_Water.SetInfo(waterId, tempCount, tempWater);
            mWaterDic.Add(waterId, tempEffect_UI_Water);
        }
        SetWater(waterId, tempEffect_UI_Water.transform.localPosition.y);
    }

    /// <summary>
    /// Uses one unit, preferring the selected water, and returns that water's value, or 0. waterId
    /// receives selectWater as it was on entry. When the selected stock reaches 0, the arrow moves
    /// to another stocked water or hides.
    /// </summary>
    public int UseWater(ref string waterId)
    {
        waterId = selectWater;
        tempCount = WJData.GetInt(selectWater, 0);
        if (tempCount > 0)
        {
            if (mWaterDic.TryGetValue(selectWater, out tempEffect_UI_Water))
            {
                tempCount -= 1;
                tempCount = tempCount < 0 ? 0 : tempCount;

                WJData.SetInt(selectWater, tempCount);
                RefreshData();
                if (tempCount == 0)
                {
                    SetLeftAreaArrowPos();
                }
                tempEffect_UI_Water.SetInfo(selectWater, tempCount, tempEffect_UI_Water.Water);

                return tempEffect_UI_Water.Water;
            }
            else
            {
                return 0;
            }
        }
        else
        {
            // When the selected water is empty, the first stocked water in the dictionary's
            // enumeration order is used and becomes the selection.
            foreach (string tempKey in mWaterDic.Keys)
            {
                tempCount = WJData.GetInt(tempKey, 0);
                if (tempCount > 0)
                {
                    tempCount -= 1;
                    tempCount = tempCount < 0 ? 0 : tempCount;

                    WJData.SetInt(tempKey, tempCount);
                    RefreshData();
                    SetWater(tempKey, mWaterDic[tempKey].transform.localPosition.y);
                    mWaterDic[tempKey].SetInfo(tempKey, tempCount, mWaterDic[tempKey].Water);

                    return mWaterDic[tempKey].Water;
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// Selects a water and moves the arrow to the given indicator Y.
    /// </summary>
    public void SetWater(string waterId, float tempY)
    {
        selectWater = waterId;
        SetLeftAreaArrowPos(tempY);
    }

    /// <summary>
    /// True if any known plain water has stock.
    /// </summary>
    public bool CheckoutWaterIsEnough()
    {
        foreach (string tempKey in mWaterDic.Keys)
        {
            if(WJData.GetInt(tempKey, 0) > 0)
            {
                return true;
            }
        }
        return false;
    }

    private void SetLeftAreaArrowPos(float tempY)
    {
        leftAreaArraw.localPosition = new Vector3(leftAreaArraw.localPosition.x, tempY, leftAreaArraw.localPosition.z);
        if (!leftAreaArraw.gameObject.activeSelf)
        {
            leftAreaArraw.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Scans every indicator and keeps the last stocked one in enumeration order, which becomes
    /// selectWater. With nothing stocked the arrow hides and selectWater keeps its old value.
    /// </summary>
    private void SetLeftAreaArrowPos()
    {
        float tempY = 0;
        bool isFind = false;
        foreach (string tempKey in mWaterDic.Keys)
        {
            if (WJData.GetInt(tempKey, 0) > 0)
            {
                isFind = true;
                tempY = mWaterDic[tempKey].transform.localPosition.y;
                selectWater = tempKey;
            }
        }

        if (isFind)
        {
            leftAreaArraw.localPosition = new Vector3(leftAreaArraw.localPosition.x, tempY, leftAreaArraw.localPosition.z);
            if (!leftAreaArraw.gameObject.activeSelf)
            {
                leftAreaArraw.gameObject.SetActive(true);
            }
        }
        else
        {
            if (leftAreaArraw.gameObject.activeSelf)
            {
                leftAreaArraw.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Here and in the other seed queries, a never-stored Seed_001 counts as 1. An unknown pot type
    /// logs a warning and returns false.
    /// </summary>
    public bool CheckoutIsHaveSeed(PotType tempPotType)
    {
        if (allSeedDic.TryGetValue(tempPotType, out tempStrList))
        {
            for (int i = 0; i != tempStrList.Count; i++)
            {
                tempCount = tempStrList[i].Equals("Seed_001") ? WJData.GetInt("Seed_001", 1) : WJData.GetInt(tempStrList[i], 0);
                if (tempCount > 0)
                {
                    return true;
                }
            }

            return false;
        }
        else
        {
            Debug.LogWarning("CheckoutIsHaveSeed | Error : tempPotType = " + tempPotType.ToString() + " is not exist in allSeedDic !");
            return false;
        }
    }

    /// <summary>
    /// Clears the given list, then adds every stocked seed of the pot type; for an unknown type the
    /// list stays empty.
    /// </summary>
    public void GetAllSeedInfo(PotType tempPotType, ref List<SeedInfo> tempSeedInfoList)
    {
        tempSeedInfoList.Clear();
        if (allSeedDic.TryGetValue(tempPotType, out tempStrList))
        {
            for (int i = 0; i != tempStrList.Count; i++)
            {
                tempCount = tempStrList[i].Equals("Seed_001") ? WJData.GetInt("Seed_001", 1) : WJData.GetInt(tempStrList[i], 0);
                if (tempCount > 0)
                {
                    tempSeedInfo = new SeedInfo();
                    tempSeedInfo.id = tempStrList[i];
                    tempSeedInfo.count = tempCount;
                    tempSeedInfoList.Add(tempSeedInfo);
                }
            }
        }
        else
        {
            Debug.LogWarning("GetAllSeedInfo | Error : tempPotType = " + tempPotType.ToString() + " is not exist in allSeedDic !");
        }
    }

    /// <summary>
    /// Uses one unit of a seed if it belongs to the pot type and has stock, writing the decremented
    /// value in the same call. Example: a never-stored Seed_001 counts as 1 and is stored as 0.
    /// </summary>
    public bool UseSeed(PotType tempPotType, string seedId)
    {
        if (allSeedDic.TryGetValue(tempPotType, out tempStrList))
        {
            for (int i = 0; i != tempStrList.Count; i++)
            {
                if (tempStrList[i].Equals(seedId))
                {
                    tempCount = seedId.Equals("Seed_001") ? WJData.GetInt("Seed_001", 1) : WJData.GetInt(seedId, 0);
                    if (tempCount > 0)
                    {
                        WJData.SetInt(seedId, tempCount -= 1);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            Debug.LogWarning("UseSeed | Error : seedId = " + seedId + " is not exist in allSeedDic.ValueList !");
            return false;
        }
        else
        {
            Debug.LogWarning("UseSeed | Error : tempPotType = " + tempPotType.ToString() + " is not exist in allSeedDic !");
            return false;
        }
    }

    //*****************************************************************************************

    private void BuySeed(string seedId)
    {
        // Adds one seed, capped at shopItemMaxCount; the saved count is read with a default of 0.
        tempCount = WJData.GetInt(seedId, 0);
        tempCount += 1;
        tempCount = tempCount > WJManagers.Self.shopItemMaxCount ? WJManagers.Self.shopItemMaxCount : tempCount;
        WJData.SetInt(seedId, tempCount);
    }

    /// <summary>
    /// Opens the first totalPotCount pots; the value is clamped to 1 through potTotalCount.
    /// </summary>
    private void CheckoutPotItemCount()
    {
        int totalPotCount = WJData.GetInt("totalPotCount", 1);
        totalPotCount = Mathf.Clamp(totalPotCount, 1, WJManagers.Self.potTotalCount);
        for (int i = 0; i < totalPotCount; i++)
        {
            mPotItemList[i].Open();
        }
    }

    /// <summary>
    /// Picks the first pot in slot order whose PotId is "None"; the ref is left as it was when none
    /// is found.
    /// </summary>
    private bool CheckoutEmptyPotItem(ref PotItem selectPotItem)
    {
        for (int i = 0; i != mPotItemList.Count; i++)
        {
            if (mPotItemList[i].PotId.Equals("None"))
            {
                selectPotItem = mPotItemList[i];
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Recomputes the seconds since WJData "offDateTime" the same way InitData does and passes them
    /// to every pot.
    /// </summary>
    public void CheckoutAllPotItem()
    {
        if (mPotItemList.Count > 0)
        {
            DateTime tempDateTime = DateTime.Now;
            TimeSpan timeSpan = new TimeSpan(tempDateTime.Ticks);
            long curDateTime = (long)timeSpan.TotalSeconds;
            long offDateTime = (long)(Double.Parse(WJData.GetString("offDateTime", "0")));
            if (offDateTime == 0)
            {
                offDateTime = curDateTime - 1;
            }
            int pastTime = curDateTime > offDateTime ? (int)(curDateTime - offDateTime) : 0;
            for (int i = 0; i != mPotItemList.Count; i++)
            {
                mPotItemList[i].CheckoutLocalTime(pastTime);
            }
        }
    }

    /// <summary>
    /// Removes every pot that currently has weed.
    /// </summary>
    public void CheckoutByPolice()
    {
        for (int i = 0; i != mPotItemList.Count; i++)
        {
            if (mPotItemList[i].IsHaveWeed)
            {
                mPotItemList[i].RemovePot();
            }
        }
    }

    /// <summary>
    /// Asks each pot to save its own data.
    /// </summary>
    public void SaveAllOfPotItemData()
    {
        for (int i = 0; i != mPotItemList.Count; i++)
        {
            mPotItemList[i].SaveData();
        }
    }

    //*****************************************************************************************

    public bool CheckoutFertsIsEnough()
    {
        // True if any registered fertilizer has stock.
        foreach (string tempKey in mFertsDic.Keys)
        {
            if (WJData.GetInt(tempKey, 0) > 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Clears the list, then adds an entry for each fertilizer with stock.
    /// </summary>
    public void GetAllFertsInfo(ref List<FertInfo> tempFertInfoList)
    {
        tempFertInfoList.Clear();
        foreach (string tempKey in mFertsDic.Keys)
        {
            tempCount = WJData.GetInt(tempKey, 0);
            if (tempCount > 0)
            {
                tempFertInfo = new FertInfo();
                tempFertInfo.id = tempKey;
                tempFertInfo.count = tempCount;
                tempFertInfoList.Add(tempFertInfo);
            }
        }
    }

    /// <summary>
    /// Adds one unit, capped at shopItemMaxCount, and registers the id if it is new.
    /// </summary>
    private void BuyFerts(string fertId)
    {
        tempCount = WJData.GetInt(fertId, 0);
        tempCount += 1;
        tempCount = tempCount > WJManagers.Self.shopItemMaxCount ? WJManagers.Self.shopItemMaxCount : tempCount;
        WJData.SetInt(fertId, tempCount);

        if (!mFertsDic.TryGetValue(fertId, out tempValue_Fert))
        {
            mFertsDic.Add(fertId, fertId);
        }
    }

    /// <summary>
    /// Uses one unit. It returns false for an unregistered id or zero stock.
    /// </summary>
    public bool UseFerts(string fertId)
    {
        if (mFertsDic.TryGetValue(fertId, out tempValue_Fert))
        {
            tempCount = WJData.GetInt(fertId, 0);
            if (tempCount > 0)
            {
                tempCount -= 1;
                WJData.SetInt(fertId, tempCount);
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }

    //*****************************************************************************************

    private void BuyCustomize(string customizeId)
    {
        // Customizations are owned once (flag 1). Every customize item re-checks its lock, then
        // the scene object is applied. Owning 001, 003 or 004 also changes normal visitor timing,
        // and 002 changes police timing.
        WJData.SetInt(customizeId, 1);
        if (mShopItemDic.TryGetValue(ShopMode.Customize, out tempShopItemList))
        {
            for (int i = 0; i != tempShopItemList.Count; i++)
            {
                tempShopItemList[i].CheckIsUnlock();
            }
        }
        CheckoutCustomize(customizeId);
    }

    /// <summary>
    /// Shows the customization object when owned. 001 hides obj_Floor, 002 obj_Window and 003
    /// obj_Wall, while 004 replaces nothing. When not owned the object is hidden, and the replaced
    /// objects are not shown again here.
    /// </summary>
    private void CheckoutCustomize(string customizeId)
    {
        tempCount = WJData.GetInt(customizeId, 0);
        switch (customizeId)
        {
            case "Customize_001":
                tempObj = obj_Customize_001;
                break;
            case "Customize_002":
                tempObj = obj_Customize_002;
                break;
            case "Customize_003":
                tempObj = obj_Customize_003;
                break;
            case "Customize_004":
                tempObj = obj_Customize_004;
                break;
        }
        if (tempCount == 1)
        {
            if (!tempObj.activeSelf)
            {
                tempObj.SetActive(true);
            }

            if (customizeId.Equals("Customize_001"))
            {
                if (obj_Floor.activeSelf)
                {
                    obj_Floor.SetActive(false);
                }
            }
            if (customizeId.Equals("Customize_002"))
            {
                if (obj_Window.activeSelf)
                {
                    obj_Window.SetActive(false);
                }
            }
            if (customizeId.Equals("Customize_003"))
            {
                if (obj_Wall.activeSelf)
                {
                    obj_Wall.SetActive(false);
                }
            }
        }
        else
        {
            if (tempObj.activeSelf)
            {
                tempObj.SetActive(false);
            }
        }
    }

    //*****************************************************************************************

    private void BuyVinly(string vinlyId)
    {
        // Adds one record, capped at shopItemMaxCount.
        tempCount = WJData.GetInt(vinlyId, 0);
        tempCount = tempCount + 1;
        tempCount = tempCount > WJManagers.Self.shopItemMaxCount ? WJManagers.Self.shopItemMaxCount : tempCount;
        WJData.SetInt(vinlyId, tempCount);
    }

    /// <summary>
    /// With any record owned, the selection effect appears at the player if none is open; a drag or
    /// drop removes it later. With none owned, the Vinly buy prompt toggles: one call opens it and
    /// the next recycles it.
    /// </summary>
    private void Button_Wupin_05()
    {
        if (CheckoutVinlyCount())
        {
            if (tempEffect_Vinly_Select == null)
            {
                tempEffect_Vinly_Select = ObjectManagers.GetSingleEffect("Effect_Vinly_Select") as Effect_Vinly_Select;
                tempEffect_Vinly_Select.Init(null, obj_Wupin_05_ShowPoint, Vector3.zero);
            }
        }
        else
        {
            if (tempEffect_Seed_Buy == null)
            {
                tempEffect_Seed_Buy = ObjectManagers.GetSingleEffect("Effect_Seed_Buy") as Effect_Seed_Buy;
                tempEffect_Seed_Buy.Init(null, obj_Wupin_05_Panel, obj_Wupin_05_Point.localPosition);
                tempEffect_Seed_Buy.SetInfo(ShopMode.Vinly);
            }
            else
            {
                tempEffect_Seed_Buy.Recycle();
                tempEffect_Seed_Buy = null;
            }
        }
    }

    /// <summary>
    /// Starts a record drag. It creates the drag effect at pos and stores the finger's offset, or
    /// the mouse's when there is no touch. Update then moves the record and handles the drop.
    /// </summary>
    public void DragVinly(string vinlyId, Vector3 pos)
    {
        selectVinlyId = vinlyId;

        isPress_Vinly = true;

        tempEffect_Vinly_Drag = ObjectManagers.GetSingleEffect("Effect_Vinly_Drag") as Effect_Vinly_Drag;
        tempEffect_Vinly_Drag.Init(null, obj_Wupin_05_DragPoint, pos);
        tempEffect_Vinly_Drag.SetInfo(vinlyId);

        if (Input.touchCount > 0)
        {
            offsetPos_Vinly = tempEffect_Vinly_Drag.transform.position - mainCamera.ScreenToWorldPoint(Input.GetTouch(0).position);
        }
        else
        {
            offsetPos_Vinly = tempEffect_Vinly_Drag.transform.position - mainCamera.ScreenToWorldPoint(Input.mousePosition);
        }
    }

    /// <summary>
    /// True if any Vinly id from 1 to modeCount_Six has stock.
    /// </summary>
    private bool CheckoutVinlyCount()
    {
        for (int i = 1; i <= WJManagers.Self.modeCount_Six; i++)
        {
            if (WJData.GetInt(ShopMode.Vinly.ToString() + "_" + WJManagers.Self.GetOOXIndex(i), 0) > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Clears the list, then adds each owned record with its count.
    /// </summary>
    public void GetAllVinlyInfo(ref List<VinlyInfo> tempVinlyInfoList)
    {
        tempVinlyInfoList.Clear();
        for (int i = 1; i <= WJManagers.Self.modeCount_Six; i++)
        {
            tempId = ShopMode.Vinly.ToString() + "_" + WJManagers.Self.GetOOXIndex(i);
            tempCount = WJData.GetInt(tempId, 0);
            if (tempCount > 0)
            {
                tempVinlyInfo = new VinlyInfo();
                tempVinlyInfo.id = tempId;
                tempVinlyInfo.count = tempCount;
                tempVinlyInfoList.Add(tempVinlyInfo);
            }
        }
    }

    //*****************************************************************************************

    public void GetSellCountAndPrice(VisitHumanType visitType, WeedType weedType, ref string sellCount, ref string sellPrice)
    {
        //获取当前是第几等级的卖出条件
        //随机选择一个卖出条件获取价格
        if (mSellDic.TryGetValue(visitType, out tempSellInfoList) && tempSellInfoList.Count > 0)
        {
            // Uses the first SellInfo whose limitLevel is above the player's level, so SellInfos
            // are expected in ascending limitLevel. One price option is picked at random, and
            // sellPrice is its unit price for the weed type times its count. Example: count 4 and
            // price2 15 for Weed2 give "4" and "60". Without a match an error is logged and both
            // refs stay unchanged.
            curPlayerLevel = WJData.GetInt("curPlayerLevel", 1);
            for (int i = 0; i != tempSellInfoList.Count; i++)
            {
                if (curPlayerLevel < tempSellInfoList[i].limitLevel)
                {
                    tempRandom = UnityEngine.Random.Range(0, tempSellInfoList[i].mSellPriceInfoList.Count);
                    tempSellCount = tempSellInfoList[i].mSellPriceInfoList[tempRandom].count;
                    sellCount = tempSellCount.ToString();
                    switch (weedType)
                    {
                        case WeedType.Weed1:
                            tempSellPrice = tempSellInfoList[i].mSellPriceInfoList[tempRandom].price1;
                            break;
                        case WeedType.Weed2:
                            tempSellPrice = tempSellInfoList[i].mSellPriceInfoList[tempRandom].price2;
                            break;
                        case WeedType.Weed3:
                            tempSellPrice = tempSellInfoList[i].mSellPriceInfoList[tempRandom].price3;
                            break;
                        case WeedType.Weed4:
                            tempSellPrice = tempSellInfoList[i].mSellPriceInfoList[tempRandom].price4;
                            break;
                    }
                    sellPrice = (tempSellPrice * tempSellCount).ToString();

                    return;
                }
            }
            Debug.LogError("GetSellCountAndPrice | Error : visitType = " + visitType.ToString() + " | curPlayerLevel : " + curPlayerLevel + " is not in limitLevel!");
        }
        else
        {
            Debug.LogError("GetSellCountAndPrice | Error : visitType = " + visitType.ToString() + " is not exist in mSellDic!");
        }
    }

    /// <summary>
    /// Scans the sell type entries from the last backward and draws a random weed type from the
    /// first one whose level the player has reached. It falls back to Weed1 with an error.
    /// </summary>
    public WeedType GetWeedRandomType()
    {
        for (int i = mSellTypeInfoList.Count - 1; i >= 0; i--)
        {
            if (WJData.GetInt("curPlayerLevel", 1) >= mSellTypeInfoList[i].level)
            {
                tempRandom = UnityEngine.Random.Range(0, mSellTypeInfoList[i].mWeedTypeList.Count);
                return mSellTypeInfoList[i].mWeedTypeList[tempRandom];
            }
        }
        Debug.LogError("GetWeedRandomType | Error : not find !");
        return WeedType.Weed1;
    }

    /// <summary>
    /// Same scan as GetWeedRandomType, but it returns the whole list, or null when no entry's level
    /// is reached.
    /// </summary>
    private List<WeedType> GetCurLevelWeedList()
    {
        for (int i = mSellTypeInfoList.Count - 1; i >= 0; i--)
        {
            if (WJData.GetInt("curPlayerLevel", 1) >= mSellTypeInfoList[i].level)
            {
                return mSellTypeInfoList[i].mWeedTypeList;
            }
        }
        Debug.LogError("GetCurLevelWeedList | Error : not find !");
        return null;
    }

    public void ShowSellPanel(VisitInfo mVisitInfo)
    {
        // Opens the trade panel for the visitor and plays its sound.
        mSellPanel.Show(mVisitInfo);
        WJMusics.Self.Play(SoundId.sound_6);
    }

    /// <summary>
    /// Collects the free slots and picks one at random. When every slot is busy it returns false
    /// and leaves the ref as it was.
    /// </summary>
    private bool GetCanUseVisitItem(ref VisitItem mVisitItem)
    {
        tempVisitItemList.Clear();
        for (int i = 0; i != mVisitItemList.Count; i++)
        {
            if (mVisitItemList[i].IsCanUse)
            {
                tempVisitItemList.Add(mVisitItemList[i]);
            }
        }

        if (tempVisitItemList.Count == 0)
        {
            return false;
        }

        tempRandom = UnityEngine.Random.Range(0, tempVisitItemList.Count);
        mVisitItem = tempVisitItemList[tempRandom];

        return true;
    }

    /// <summary>
    /// Special types return their single info. For others it is a weighted draw: roll 1 through the
    /// total, then subtract each weight until the roll fits. Example: weights 50, 30, 20 and roll
    /// 65: 65 &gt; 50 leaves 15, and 15 ≤ 30 picks the second. With no visitor open it logs an
    /// error and returns null.
    /// </summary>
    private VisitInfo GetVisitInfo(VisitHumanType visitType)
    {
        if (visitType == VisitHumanType.Robber)
        {
            return mVisitInfo_Robber;
        }
        else if (visitType == VisitHumanType.Police)
        {
            return mVisitInfo_Police;
        }
        else if (visitType == VisitHumanType.Alien)
        {
            return mVisitInfo_Alien;
        }
        else
        {
            tempVisitInfoList.Clear();
            totalProbability = 0;
            for (int i = 0; i != mVisitInfoList.Count; i++)
            {
                if (mVisitInfoList[i].openLevel <= WJData.GetInt("curPlayerLevel", 1))
                {
                    tempVisitInfoList.Add(mVisitInfoList[i]);
                    totalProbability += mVisitInfoList[i].probability;
                }
            }

            if (totalProbability > 0)
            {
                tempRandom = UnityEngine.Random.Range(1, totalProbability + 1);
                for (int i = 0; i != tempVisitInfoList.Count; i++)
                {
                    if (tempRandom <= tempVisitInfoList[i].probability)
                    {
                        return tempVisitInfoList[i];
                    }
                    else
                    {
                        tempRandom -= tempVisitInfoList[i].probability;
                    }
                }

                Debug.LogError("GetVisitInfo | Error : tempRandom = " + tempRandom + " is out of the tempVisitInfoList.probability !");
                return null;
            }

            Debug.LogError("GetVisitInfo | Error : totalProbability = " + totalProbability + "!");
            return null;
        }
    }

    /// <summary>
    /// Sets the next delay and leave time, then advances the type's index, which wraps at the end.
    /// Police use the prop time when Customize_002 is owned and aliens when Wupin_09 is. Normal
    /// visitors use mode4 with Customize_004, else mode3 with Customize_003, else mode2 with
    /// Customize_001, else mode1.
    /// </summary>
    private void GetVisitNextAppearTime(VisitHumanType visitType, ref int appearTime, ref int leaveTime)
    {
        if (visitType == VisitHumanType.Robber)
        {
            leaveTime = WJManagers.Self.leaveTime_Robber;
            appearTime = mVisitTime_Robber[visitIndex_Robber];
            visitIndex_Robber++;
            visitIndex_Robber = visitIndex_Robber > mVisitTime_Robber.Count - 1 ? 0 : visitIndex_Robber;
        }
        else if (visitType == VisitHumanType.Police)
        {
            leaveTime = WJManagers.Self.leaveTime_Police;
            if (WJData.GetInt("Customize_002", 0) == 1)
            {
                appearTime = mSpecialVisitTimeList_Police[specialVisitIndex_Police].prop;
            }
            else
            {
                appearTime = mSpecialVisitTimeList_Police[specialVisitIndex_Police].normal;
            }
            specialVisitIndex_Police++;
            specialVisitIndex_Police = specialVisitIndex_Police > mSpecialVisitTimeList_Police.Count - 1 ? 0 : specialVisitIndex_Police;
        }
        else if (visitType == VisitHumanType.Alien)
        {
            leaveTime = WJManagers.Self.leaveTime_Alien;
            if (WJData.GetInt("Wupin_09", 0) == 1)
            {
                appearTime = mSpecialVisitTimeList_Alien[specialVisitIndex_Alien].prop;
            }
            else
            {
                appearTime = mSpecialVisitTimeList_Alien[specialVisitIndex_Alien].normal;
            }
            specialVisitIndex_Alien++;
            specialVisitIndex_Alien = specialVisitIndex_Alien > mSpecialVisitTimeList_Alien.Count - 1 ? 0 : specialVisitIndex_Alien;
        }
        else
        {
            leaveTime = mNormalVisitTimeList[normalVisitIndex].leaveTime;
            if (WJData.GetInt("Customize_004", 0) == 1)
            {
                appearTime = mNormalVisitTimeList[normalVisitIndex].mode4;
            }
            else if (WJData.GetInt("Customize_003", 0) == 1)
            {
                appearTime = mNormalVisitTimeList[normalVisitIndex].mode3;
            }
            else if (WJData.GetInt("Customize_001", 0) == 1)
            {
                appearTime = mNormalVisitTimeList[normalVisitIndex].mode2;
            }
            else
            {
                appearTime = mNormalVisitTimeList[normalVisitIndex].mode1;
            }
            normalVisitIndex++;
            normalVisitIndex = normalVisitIndex > mNormalVisitTimeList.Count - 1 ? 0 : normalVisitIndex;
        }
    }

    /// <summary>
    /// Stores a 0/1 state per special visitor and saves at once. InitData reads it back through
    /// CheckoutSpecialVisitShowState, which reopens the sell panel when it is 1.
    /// </summary>
    public void SetSpecialVisitState(VisitHumanType visitType, bool isAppear)
    {
        if (visitType == VisitHumanType.Robber)
        {
            WJData.SetInt("robberState", isAppear ? 1 : 0);
        }
        else if (visitType == VisitHumanType.Police)
        {
            WJData.SetInt("policeState", isAppear ? 1 : 0);
        }
        else if (visitType == VisitHumanType.Alien)
        {
            WJData.SetInt("alienState", isAppear ? 1 : 0);
        }
        WJData.SaveData();
    }

    /// <summary>
    /// A state of 1 scrolls the view right and opens that visitor's sell panel, then returns true;
    /// 0 does nothing.
    /// </summary>
    private bool CheckoutSpecialVisitShowState(VisitHumanType visitType)
    {
        if (visitType == VisitHumanType.Robber)
        {
            tempState = WJData.GetInt("robberState", 0);
            if (tempState == 0)
            {
                return false;
            }
            else
            {
                Button_ToRightPos();
                ShowSellPanel(mVisitInfo_Robber);
                return true;
            }
        }
        else if (visitType == VisitHumanType.Police)
        {
            tempState = WJData.GetInt("policeState", 0);
            if (tempState == 0)
            {
                return false;
            }
            else
            {
                Button_ToRightPos();
                ShowSellPanel(mVisitInfo_Police);
                return true;
            }
        }
        else if (visitType == VisitHumanType.Alien)
        {
            tempState = WJData.GetInt("alienState", 0);
            if (tempState == 0)
            {
                return false;
            }
            else
            {
                Button_ToRightPos();
                ShowSellPanel(mVisitInfo_Alien);
                return true;
            }
        }
        return false;
    }

    private void CheckoutAllSpecialVisitIsOpen()
    {
        CheckoutSpecialVisitIsOpen(VisitHumanType.Robber);
        CheckoutSpecialVisitIsOpen(VisitHumanType.Police);
        CheckoutSpecialVisitIsOpen(VisitHumanType.Alien);
    }

    /// <summary>
    /// Starts the visitor's timer from zero with its first delay once the player's level reaches
    /// its openLevel; otherwise the timer stays off.
    /// </summary>
    private void CheckoutSpecialVisitIsOpen(VisitHumanType visitType)
    {
        if (visitType == VisitHumanType.Robber)
        {
            if (mVisitInfo_Robber.openLevel <= WJData.GetInt("curPlayerLevel", 1))
            {
                //特殊客户规则开辟
                isVisit_Robber = true;
                isVisit_Wait_Robber = false;
                curTime_Visit_Robber = 0;
                GetVisitNextAppearTime(VisitHumanType.Robber, ref duration_Visit_Robber, ref leaveTime_Visit_Robber);
            }
        }
        else if (visitType == VisitHumanType.Police)
        {
            if (mVisitInfo_Police.openLevel <= WJData.GetInt("curPlayerLevel", 1))
            {
                isVisit_Police = true;
                isVisit_Wait_Police = false;
                curTime_Visit_Police = 0;
                GetVisitNextAppearTime(VisitHumanType.Police, ref duration_Visit_Police, ref leaveTime_Visit_Police);
            }
        }
        else if (visitType == VisitHumanType.Alien)
        {
            if (mVisitInfo_Alien.openLevel <= WJData.GetInt("curPlayerLevel", 1))
            {
                isVisit_Alien = true;
                isVisit_Wait_Alien = false;
                curTime_Visit_Alien = 0;
                GetVisitNextAppearTime(VisitHumanType.Alien, ref duration_Visit_Alien, ref leaveTime_Visit_Alien);
            }
        }
    }

    private void ShowWarning()
    {
        if (!obj_Warning.activeSelf)
        {
            obj_Warning.SetActive(true);
        }
    }

    public void HideWarning()
    {
        if (obj_Warning.activeSelf)
        {
            obj_Warning.SetActive(false);
        }
    }

    /// <summary>
    /// Returns true, storing today and saving, when the current year, month or day number is
    /// greater than the stored one, each part compared on its own. On the first run the stored
    /// defaults are lower, so it returns true. Example: stored day 20 and today's day 21 give true,
    /// and a second call the same day gives false.
    /// </summary>
    private bool CompareRecordDate()
    {
        int curYear = System.DateTime.Now.Year;
        int curMonth = System.DateTime.Now.Month;
        int curDay = System.DateTime.Now.Day;
        int recordYear = WJData.GetInt("recordYear", 1970);
        int recordMonth = WJData.GetInt("recordMonth", 1);
        int recordDay = WJData.GetInt("recordDay", 1);

        if(curYear > recordYear || curMonth > recordMonth || curDay > recordDay)
        {
            WJData.SetInt("recordYear", curYear);
            WJData.SetInt("recordMonth", curMonth);
            WJData.SetInt("recordDay", curDay);
            WJData.SaveData();
            return true;
        }

        return false;
    }

    /* ============================================================================================================================================= */

    private string leftTimes = "0";

    /// <summary>
    /// On a new day, as judged by CompareRecordDate, every attack slot is regenerated and attempts
    /// reset to the full limit. Otherwise ReadAttackData restores the saved attempts and cooldown.
    /// Either way the item list is refreshed.
    /// </summary>
    public void CheckoutAttackInfo()
    {
        if (CompareRecordDate())
        {
            string key = string.Empty;
            string tempIcon = string.Empty;
            int tempHard = 0;

            int tempRandomHard = 0;
            int curPlayerLevel = 0;

            int get0 = 0;
            int get1 = 0;

            int count0 = 0;
            int count1 = 0;
            int state = 0;

            curPlayerLevel = WJData.GetInt("curPlayerLevel", 1);
            // The level used for reward counts is capped at 10.
            curPlayerLevel = curPlayerLevel > 10 ? 10 : curPlayerLevel;

            List<WeedType> tempWeedTypeList = GetCurLevelWeedList();
            // The reward pool is Money plus the weed types sellable at the current level.
            List<int> getTypeList = new List<int>();
            getTypeList.Add((int)WeedType.Money);
            for (int i = 0; i != tempWeedTypeList.Count; i++)
            {
                getTypeList.Add((int)tempWeedTypeList[i]);
            }

            List<int> tempGetList = new List<int>();
            JsonWriter tempJsonWriter = null;
            StringBuilder tempSb = null;
            for (int i = 0; i < WJManagers.Self.attackModeMaxCount; i++)
            {
                tempGetList.Clear();
                for (int j = 0; j != getTypeList.Count; j++)
                {
                    tempGetList.Add(getTypeList[j]);
                }

                key = "AttackItem_" + i;
                // Each slot gets a random visitor icon "Icon_Rw_NN", a difficulty from 0 to 2, and
                // two reward types drawn without replacement, so get1 is a different pool entry
                // from get0. Counts come from WJManagers.GetAttackCount(type, difficulty, level).
                tempRandomHard = UnityEngine.Random.Range(0, WJManagers.Self.attackHumanTotalCount);
                tempIcon = "Icon_Rw_" + WJManagers.Self.GetOXIndex(tempRandomHard + 1);
                tempHard = UnityEngine.Random.Range(0, 3); //0 最简单 1 中等 2  最难
                tempRandomHard = UnityEngine.Random.Range(0, tempGetList.Count);
                get0 = tempGetList[tempRandomHard];
                tempGetList.RemoveAt(tempRandomHard);
                tempRandomHard = UnityEngine.Random.Range(0, tempGetList.Count);
                get1 = tempGetList[tempRandomHard];
                count0 = WJManagers.Self.GetAttackCount(get0, tempHard, curPlayerLevel);
                count1 = WJManagers.Self.GetAttackCount(get1, tempHard, curPlayerLevel);
                state = 0;

                // Each slot is saved as a JSON object under "AttackItem_i" with state 0.
                tempSb = new StringBuilder();
                tempJsonWriter = new JsonWriter(tempSb);
                tempJsonWriter.WriteObjectStart();
                tempJsonWriter.WritePropertyName("icon");
                tempJsonWriter.Write(tempIcon);
                tempJsonWriter.WritePropertyName("hard");
                tempJsonWriter.Write(tempHard);
                tempJsonWriter.WritePropertyName("get0");
                tempJsonWriter.Write(get0);
                tempJsonWriter.WritePropertyName("get1");
                tempJsonWriter.Write(get1);
                tempJsonWriter.WritePropertyName("count0");
                tempJsonWriter.Write(count0);
                tempJsonWriter.WritePropertyName("count1");
                tempJsonWriter.Write(count1);
                tempJsonWriter.WritePropertyName("state");
                tempJsonWriter.Write(state);
                tempJsonWriter.WriteObjectEnd();

                WJData.SetString(key, tempSb.ToString());
            }

            leftTimes = WJManagers.Self.attackCoolTimeLimit.ToString();
            label_Count_Attack.text = leftTimes + "/" + WJManagers.Self.attackCoolTimeLimit.ToString();
            label_Time_Attack.text = string.Empty;

            // Stamps the time of regeneration, which ReadAttackData measures from.
            DateTime tempDateTime = DateTime.Now;
            TimeSpan timeSpan = new TimeSpan(tempDateTime.Ticks);
            WJData.SetString("recordDateTime", timeSpan.TotalSeconds.ToString());

            isCoolAttack = false;
            curTime_CoolAttack = 0f;
        }
        else
        {
            ReadAttackData();
        }
        RefreshAllAttackItem();
    }

    /// <summary>
    /// Restores attempts and cooldown after time away, then zeroes the saved values, so
    /// RecordAttackData has to store them again before the next read. A missing attackTimes counts
    /// as full. Example: duration 600, a saved 1 attempt with 200 s left and 1000 s away: 1 + 1000
    /// / 600 = 2 attempts, and 200 - 1000 % 600 = -200, which becomes 1 s.
    /// </summary>
    private void ReadAttackData()
    {
        DateTime tempDateTime = DateTime.Now;
        TimeSpan timeSpan = new TimeSpan(tempDateTime.Ticks);
        long curDateTime = (long)timeSpan.TotalSeconds;
        long recordDateTime = (long)(Double.Parse(WJData.GetString("recordDateTime", "0")));
        if (recordDateTime == 0)
        {
            recordDateTime = curDateTime - 1;
        }

        if (curDateTime > recordDateTime)
        {
            int tempTimes = WJData.GetInt("attackTimes", WJManagers.Self.attackCoolTimeLimit);
            if(tempTimes < WJManagers.Self.attackCoolTimeLimit)
            {
                int pastTimes = (int)((curDateTime - recordDateTime) * 1f / WJManagers.Self.duration_CoolAttack);
                tempTimes += pastTimes;
            }
            else
            {
                tempTimes = WJManagers.Self.attackCoolTimeLimit;
            }
            tempTimes = Mathf.Clamp(tempTimes, 0, WJManagers.Self.attackCoolTimeLimit);
            if (tempTimes < WJManagers.Self.attackCoolTimeLimit)
            {
                leftTime_CoolAttack = WJData.GetInt("leftCoolTime", WJManagers.Self.duration_CoolAttack);
                leftTime_CoolAttack -= (int)(curDateTime - recordDateTime) % WJManagers.Self.duration_CoolAttack;
                leftTime_CoolAttack = leftTime_CoolAttack < 0 ? 1 : leftTime_CoolAttack;

                isCoolAttack = true;
                curTime_CoolAttack = 0f;
                label_Time_Attack.text = WJMath.FormatTime(leftTime_CoolAttack);
            }
            else
            {
                isCoolAttack = false;
                curTime_CoolAttack = 0f;
                label_Time_Attack.text = string.Empty;
            }
            leftTimes = tempTimes.ToString();
            label_Count_Attack.text = leftTimes + "/" + WJManagers.Self.attackCoolTimeLimit.ToString();

            WJData.SetInt("leftCoolTime", 0);
            WJData.SetInt("attackTimes", 0);
        }
    }

    /// <summary>
    /// Saves the current time, the remaining countdown and the attempts left, for ReadAttackData.
    /// </summary>
    public void RecordAttackData()
    {
        DateTime tempDateTime = DateTime.Now;
        TimeSpan timeSpan = new TimeSpan(tempDateTime.Ticks);
        WJData.SetString("recordDateTime", timeSpan.TotalSeconds.ToString());
        WJData.SetInt("leftCoolTime", leftTime_CoolAttack);
        WJData.SetInt("attackTimes", int.Parse(leftTimes));
    }

    public void Button_ShowAttack()
    {
        StartCoroutine(ShowOrHideAttackPanel(true));
        WJMusics.Self.Play(SoundId.sound_15);
    }

    public void Button_Back_Attack()
    {
        StartCoroutine(ShowOrHideAttackPanel(false));
        WJMusics.Self.Play(SoundId.sound_30);
    }

    /// <summary>
    /// Showing activates the clip panel, plays the tween forward with SpeedDown easing, and
    /// refreshes item states and the attempt labels. Hiding plays it backward with SpeedUp and
    /// deactivates the panel after the tween. Touch stays blocked meanwhile.
    /// </summary>
    private IEnumerator ShowOrHideAttackPanel(bool isShow)
    {
        CloseUITouch();
        if (isShow)
        {
            if(!clipPanel_Attack.gameObject.activeSelf)
            {
                clipPanel_Attack.gameObject.SetActive(true);
            }
            mWJTweenPosition_Attack.method = WJTweener.Method.SpeedDown;
            mWJTweenPosition_Attack.Play(moveShopDuration, true);

            //刷新已完成的选项
            RefreshAllAttackItem();
            CheckoutAttackTimes();
        }
        else
        {
            mWJTweenPosition_Attack.method = WJTweener.Method.SpeedUp;
            mWJTweenPosition_Attack.Play(moveShopDuration, false);
        }

        yield return new WaitForSeconds(moveShopDuration + 0.05f);
        if (!isShow)
        {
            if (clipPanel_Attack.gameObject.activeSelf)
            {
                clipPanel_Attack.gameObject.SetActive(false);
            }
        }
        OpenUITouch();
    }

    /// <summary>
    /// Spends one attempt and starts the cooldown if it is not running. Win chance by difficulty is
    /// 100, 70 or 35 percent: Random.Range(0, 100) gives 0 to 99, so difficulty 1 wins on 0 to 69.
    /// A win pays both rewards through SetMoney or SetWeed, shows them in ComicsPanel and returns
    /// true. With no attempts left, a red note is shown and false returned.
    /// </summary>
    public bool Click_Attack(AttackItem clickAttackItem)
    {
        int curTimes = int.Parse(leftTimes);

        if (curTimes > 0)
        {
            curTimes -= 1;
            curTimes = curTimes < 0 ? 0 : curTimes;
            leftTimes = curTimes.ToString();
            label_Count_Attack.text = leftTimes + "/" + WJManagers.Self.attackCoolTimeLimit.ToString();

            if (int.Parse(leftTimes) == WJManagers.Self.attackCoolTimeLimit)
            {
                label_Time_Attack.text = string.Empty;
            }
            else
            {
                if (!isCoolAttack)
                {
                    isCoolAttack = true;
                    curTime_CoolAttack = 0f;
                    leftTime_CoolAttack = WJManagers.Self.duration_CoolAttack;

                    label_Time_Attack.text = WJMath.FormatTime(leftTime_CoolAttack);
                }
            }

            int hard = 0;
            if (clickAttackItem.Hard == 0)
            {
                hard = 100;
            }
            else if (clickAttackItem.Hard == 1)
            {
                hard = 70;

            }
            else if (clickAttackItem.Hard == 2)
            {
                hard = 35;
            }
            else
            {
                Debug.LogWarning("Click_Attack | Error : Hard = " + clickAttackItem.Hard + " is not exist !");
                return false;
            }

            int tempCheck = UnityEngine.Random.Range(0, 100);
            if (tempCheck < hard)
            {
                //成功
                if (clickAttackItem.Get0 == (int)(WeedType.Money))
                {
                    SetMoney(clickAttackItem.Count0);
                }
                else
                {
                    SetWeed((WeedType)(clickAttackItem.Get0), clickAttackItem.Count0);
                }

                if (clickAttackItem.Get1 == (int)(WeedType.Money))
                {
                    SetMoney(clickAttackItem.Count1);
                }
                else
                {
                    SetWeed((WeedType)(clickAttackItem.Get1), clickAttackItem.Count1);
                }
                Self.mComicsPanel.noteText = "+ " + clickAttackItem.Count0 + " " + WJManagers.Self.GetGetTypeName(clickAttackItem.Get0) + "\n" + "+ " + clickAttackItem.Count1 + " " + WJManagers.Self.GetGetTypeName(clickAttackItem.Get1);
                Self.mComicsPanel.Play(VisitHumanType.Attack_Win);
                WJMusics.Self.Play(SoundId.sound_40);
                return true;
            }
            else
            {
                //失败
                Self.mComicsPanel.Play(VisitHumanType.Attack_Loser);
                WJMusics.Self.Play(SoundId.sound_40);

                return false;
            }
        }
        else
        {
            Effect_Note_2 tempEffect_Note_2 = ObjectManagers.GetSingleEffect("Effect_Note_2") as Effect_Note_2;
            tempEffect_Note_2.Init(null, Self.effectParent_BuyMoney, Vector3.down * 150f);
            tempEffect_Note_2.Play("[FF0000]Your currunt rob times are recovering, please wait!", 2.0f);
        }

        return false;
    }

    /// <summary>
    /// When every slot is in state 1, shows a note that today's attempts are used up.
    /// </summary>
    public void ClickCheckout()
    {
        tempCount = 0;
        for (int i = 0; i != mAttackItemList.Count; i++)
        {
            if (mAttackItemList[i].AttackState == 1)
            {
                tempCount++;
            }
        }
        if (tempCount == WJManagers.Self.attackModeMaxCount)
        {
            Effect_Note_2 tempEffect_Note_2 = ObjectManagers.GetSingleEffect("Effect_Note_2") as Effect_Note_2;
            tempEffect_Note_2.Init(null, Self.effectParent_BuyMoney, Vector3.down * 150f);
            tempEffect_Note_2.Play("[FF0000]Your rob times haved runned out today.", 2.0f);
        }
    }

    private void RefreshAllAttackItem()
    {
        for (int i = 0; i != mAttackItemList.Count; i++)
        {
            mAttackItemList[i].CheckoutState();
        }
    }

    /// <summary>
    /// When no slot is left in state 0, cooling stops and both attempt labels are cleared.
    /// </summary>
    public void CheckoutAttackTimes()
    {
        bool isCan = false;
        for (int i = 0; i != mAttackItemList.Count; i++)
        {
            if (mAttackItemList[i].AttackState == 0)
            {
                isCan = true;
                break;
            }
        }

        if (!isCan)
        {
            isCoolAttack = false;
            curTime_CoolAttack = 0f;
            label_Count_Attack.text = string.Empty;
            label_Time_Attack.text = string.Empty;
        }
    }

    /* ============================================================================================================================================= */

    private void InitTask()
    {
        // Loads both task slots from the saved ids, with defaults from WJManagers. A finished top
        // chain ("End") clears its text and moves the bottom lines up to the top position.
        // Otherwise the text, reward, next id (openId), target prop, count and type come from
        // config, with "<count>" replaced by the target, and the line shows "text +expXP".
        string task0 = WJData.GetString("task0", WJManagers.Self.defaultTask0);
        string task1 = WJData.GetString("task1", WJManagers.Self.defaultTask1);

        //0
        if (task0.Equals("End"))
        {
            mWJUnderLine_Top.IsShowUnderLine = false;
            mWJUnderLine_Top.SetText(string.Empty);
            mWJUnderLine_Top_Main.IsShowUnderLine = false;
            mWJUnderLine_Top_Main.SetText(string.Empty);
            mWJUnderLine_Bottom.transform.localPosition = mWJUnderLine_Top.transform.localPosition;
            mWJUnderLine_Bottom_Main.transform.localPosition = mWJUnderLine_Top_Main.transform.localPosition;
        }
        else
        {
            tempData = Config.GetString(task0);
            tempJdItem = JsonMapper.ToObject<JsonData>(tempData);
            mTaskInfo0.id = task0;
            mTaskInfo0.isCheck = (int)tempJdItem["isCheck"] == 1 ? true : false;
            mTaskInfo0.des = WJSystem.GetSystemLanuage(WJSystem.IsAutoGetLanuage) == WJSystem.Language.Chinese ? (string)tempJdItem["des_ch"] : (string)tempJdItem["des_en"];
            mTaskInfo0.openId = (string)tempJdItem["openId"];
            mTaskInfo0.propId = (string)tempJdItem["propId"];
            mTaskInfo0.exp = tempJdItem["exp"].ToString();
            mTaskInfo0.count = tempJdItem["count"].ToString();
            mTaskInfo0.type = (TastType)((int)tempJdItem["type"]);
            if (mTaskInfo0.des.Contains("<count>"))
            {
                mTaskInfo0.des = mTaskInfo0.des.Replace("<count>", mTaskInfo0.count);
            }
            mWJUnderLine_Top.IsShowUnderLine = false;
            mWJUnderLine_Top.SetText(mTaskInfo0.des + " +" + mTaskInfo0.exp + "XP");
            mWJUnderLine_Top_Main.IsShowUnderLine = false;
            mWJUnderLine_Top_Main.SetText(mTaskInfo0.des + " +" + mTaskInfo0.exp + "XP");
        }

        //1
        if (task1.Equals("End"))
        {
            mWJUnderLine_Bottom.IsShowUnderLine = false;
            mWJUnderLine_Bottom.SetText(string.Empty);
            mWJUnderLine_Bottom_Main.IsShowUnderLine = false;
            mWJUnderLine_Bottom_Main.SetText(string.Empty);
        }
        else
        {
            tempData = Config.GetString(task1);
            tempJdItem = JsonMapper.ToObject<JsonData>(tempData);
            mTaskInfo1.id = task1;
            mTaskInfo1.isCheck = (int)tempJdItem["isCheck"] == 1 ? true : false;
            mTaskInfo1.des = WJSystem.GetSystemLanuage(WJSystem.IsAutoGetLanuage) == WJSystem.Language.Chinese ? (string)tempJdItem["des_ch"] : (string)tempJdItem["des_en"];
            mTaskInfo1.openId = (string)tempJdItem["openId"];
            mTaskInfo1.propId = (string)tempJdItem["propId"];
            mTaskInfo1.exp = tempJdItem["exp"].ToString();
            mTaskInfo1.count = tempJdItem["count"].ToString();
            mTaskInfo1.type = (TastType)((int)tempJdItem["type"]);
            if (mTaskInfo1.des.Contains("<count>"))
            {
                mTaskInfo1.des = mTaskInfo1.des.Replace("<count>", mTaskInfo1.count);
            }
            mWJUnderLine_Bottom.IsShowUnderLine = false;
            mWJUnderLine_Bottom.SetText(mTaskInfo1.des + " +" + mTaskInfo1.exp + "XP");
            mWJUnderLine_Bottom_Main.IsShowUnderLine = false;
            mWJUnderLine_Bottom_Main.SetText(mTaskInfo1.des + " +" + mTaskInfo1.exp + "XP");
        }
    }

    /// <summary>
    /// Handles events other than Count. The top slot is tested first, and only one slot is credited
    /// per event. A completion marks that slot's underline, shows the task panel and leaves the
    /// reward to Button_Ok_Task.
    /// </summary>
    public void TaskTrace(TastType mTastType, string propId)
    {
        if (mTaskInfo0.id.Equals("End") && mTaskInfo1.id.Equals("End"))
        {
            return;
        }

        if (mTastType == TastType.Count)
        {
            Debug.LogWarning("TaskTrace(TastType mTastType, string propId) | Notes : This method is not deal with mTastType == TastType.Count !");
        }
        else
        {
            if (CheckoutTaskInfo(mTastType, propId, "top"))
            {
                isFinishTask = true;
                ShowTaskPanel();
                mWJUnderLine_Top.IsShowUnderLine = true;
                curWJUnderLine = mWJUnderLine_Top;
                curTaskInfo = mTaskInfo0;
            }
            else if (CheckoutTaskInfo(mTastType, propId, "bottom"))
            {
                isFinishTask = true;
                ShowTaskPanel();
                mWJUnderLine_Bottom.IsShowUnderLine = true;
                curWJUnderLine = mWJUnderLine_Bottom;
                curTaskInfo = mTaskInfo1;
            }
        }
    }

    /// <summary>
    /// Count events carry the current total, for example desk plus safe money. Completion then
    /// follows the same flow as the other overload.
    /// </summary>
    public void TaskTrace(TastType mTastType, string propId, int count)
    {
        if (mTaskInfo0.id.Equals("End") && mTaskInfo1.id.Equals("End"))
        {
            return;
        }

        if (mTastType == TastType.Count)
        {
            if (CheckoutTaskInfo(mTastType, propId, count, "top"))
            {
                isFinishTask = true;
                ShowTaskPanel();
                mWJUnderLine_Top.IsShowUnderLine = true;
                curWJUnderLine = mWJUnderLine_Top;
                curTaskInfo = mTaskInfo0;
            }
            else if (CheckoutTaskInfo(mTastType, propId, count, "bottom"))
            {
                isFinishTask = true;
                ShowTaskPanel();
                mWJUnderLine_Bottom.IsShowUnderLine = true;
                curWJUnderLine = mWJUnderLine_Bottom;
                curTaskInfo = mTaskInfo1;
            }
        }
        else
        {
            Debug.LogWarning("TaskTrace(TastType mTastType, string propId, int count) | Notes : This method is noly deal with mTastType == TastType.Count !");
        }
    }

    /// <summary>
    /// Collect-all tasks count distinct ids: Smoke_One_All counts Smoke_One events, Smoke_Two_All
    /// counts Smoke_Two, and Sell_All counts Sell_All. The ids are stored as a comma list under the
    /// task id. The task completes when the distinct count reaches attackHumanTotalCount, with
    /// progress shown as "n/total". Example: stored "Rw_01,Rw_03," plus Rw_03 stays at 2.
    /// </summary>
    private bool CheckoutTaskInfo(TastType mTastType, string propId, string mode)
    {
        tempTaskInfo = mode.Equals("top") ? mTaskInfo0 : mTaskInfo1;
        if (tempTaskInfo.id.Equals("End"))
        {
            return false;
        }

        bool isStatistics = false;

        if ((tempTaskInfo.type == TastType.Smoke_One_All && mTastType == TastType.Smoke_One)
            || (tempTaskInfo.type == TastType.Smoke_Two_All && mTastType == TastType.Smoke_Two)
            || (tempTaskInfo.type == TastType.Sell_All && mTastType == TastType.Sell_All))
        {
            tempData = WJData.GetString(tempTaskInfo.id, "NONE");
            if (tempData.Equals("NONE"))
            {
                WJData.SetString(tempTaskInfo.id, propId + ",");
                isStatistics = false;
                tempCount = 1;
            }
            else
            {
                char[] splitCharArray = new char[] { ',' };
                tempHumanArray = tempData.Split(splitCharArray, StringSplitOptions.RemoveEmptyEntries);
                mHumanDic.Clear();
                for (int i = 0; i < tempHumanArray.Length; i++)
                {
                    if (!mHumanDic.ContainsKey(tempHumanArray[i]))
                    {
                        mHumanDic.Add(tempHumanArray[i], 0);
                    }
                }

                if (!mHumanDic.ContainsKey(propId))
                {
                    mHumanDic.Add(propId, 0);
                }
                tempData = string.Empty;
                foreach (string tempKey in mHumanDic.Keys)
                {
                    tempData = tempData + tempKey + ",";
                }
                WJData.SetString(tempTaskInfo.id, tempData);
                if (mHumanDic.Count < WJManagers.Self.attackHumanTotalCount)
                {
                    isStatistics = false;
                }
                else
                {
                    isStatistics = true;
                }
                tempCount = mHumanDic.Count;
            }

            if (mode.Equals("top"))
            {
                mWJUnderLine_Top.SetText(mTaskInfo0.des + " " + tempCount + "/" + WJManagers.Self.attackHumanTotalCount + " +" + mTaskInfo0.exp + "XP");
                mWJUnderLine_Top_Main.SetText(mTaskInfo0.des + " " + tempCount + "/" + WJManagers.Self.attackHumanTotalCount + " +" + mTaskInfo0.exp + "XP");
            }
            else
            {
                mWJUnderLine_Bottom.SetText(mTaskInfo1.des + " " + tempCount + "/" + WJManagers.Self.attackHumanTotalCount + " +" + mTaskInfo1.exp + "XP");
                mWJUnderLine_Bottom_Main.SetText(mTaskInfo1.des + " " + tempCount + "/" + WJManagers.Self.attackHumanTotalCount + " +" + mTaskInfo1.exp + "XP");
            }
        }
        else
        {
            // Other tasks need the same event type. Event-only types finish at once, while Use,
            // Buy and Sell also need a matching propId.
            if (mTastType == tempTaskInfo.type)
            {
                if (mTastType == TastType.DanceGirlOut
                    || mTastType == TastType.DanceGirlOut_All
                    || mTastType == TastType.Enter_Alien
                    || mTastType == TastType.Pay_Alien
                    || mTastType == TastType.Pay_Police
                    || mTastType == TastType.Pay_Robber
                    || mTastType == TastType.Shoot
                    || mTastType == TastType.Smoke_One
                    || mTastType == TastType.Smoke_Two)
                {
                    isStatistics = true;
                }
                else if (mTastType == TastType.Use
                    || mTastType == TastType.Buy
                    || mTastType == TastType.Sell)
                {
                    if (propId.Equals(tempTaskInfo.propId))
                    {
                        isStatistics = true;
                    }
                }
            }
        }

        return isStatistics;
    }

    /// <summary>
    /// Count tasks match on propId, show "count/target" and finish when the count reaches the
    /// target.
    /// </summary>
    private bool CheckoutTaskInfo(TastType mTastType, string propId, int count, string mode)
    {
        tempTaskInfo = mode.Equals("top") ? mTaskInfo0 : mTaskInfo1;
        if (tempTaskInfo.id.Equals("End"))
        {
            return false;
        }

        if (tempTaskInfo.type == TastType.Count && propId.Equals(tempTaskInfo.propId))
        {
            if (mode.Equals("top"))
            {
                mWJUnderLine_Top.SetText(mTaskInfo0.des + " " + count + "/" + tempTaskInfo.count + " +" + mTaskInfo0.exp + "XP");
                mWJUnderLine_Top_Main.SetText(mTaskInfo0.des + " " + count + "/" + tempTaskInfo.count + " +" + mTaskInfo0.exp + "XP");
            }
            else
            {
                mWJUnderLine_Bottom.SetText(mTaskInfo1.des + " " + count + "/" + tempTaskInfo.count + " +" + mTaskInfo1.exp + "XP");
                mWJUnderLine_Bottom_Main.SetText(mTaskInfo1.des + " " + count + "/" + tempTaskInfo.count + " +" + mTaskInfo1.exp + "XP");
            }

            if (count >= int.Parse(tempTaskInfo.count))
                {
                    return true;
                }
                else
                {
                    return false;
                }
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Button_Task and ShowTaskPanel both open the task panel; only the sound differs.
    /// </summary>
    public void Button_Task()
    {
        if (!taskPanel.activeSelf)
        {
            taskPanel.SetActive(true);
        }
        WJMusics.Self.Play(SoundId.sound_19);
    }

    public void ShowTaskPanel()
    {
        if (!taskPanel.activeSelf)
        {
            taskPanel.SetActive(true);
        }
        WJMusics.Self.Play(SoundId.sound_17);
    }

    /// <summary>
    /// Closes the panel. If a completion is pending, it grants the experience, saves the next id in
    /// that slot's key, and then either ends the chain or loads the next task.
    /// </summary>
    private void Button_Ok_Task()
    {
        if (taskPanel.activeSelf)
        {
            taskPanel.SetActive(false);
        }

        if (isFinishTask)
        {
            isFinishTask = false;
            AddExp(int.Parse(curTaskInfo.exp));

            //弹出提示
            Effect_Note_1 tempEffect_Note_1 = ObjectManagers.GetSingleEffect("Effect_Note_1") as Effect_Note_1;
            tempEffect_Note_1.Init(null, Self.effectParent_BuyMoney, Vector3.down * 150f);
            tempEffect_Note_1.Play("+" + curTaskInfo.exp + " xp");

            if (curTaskInfo == mTaskInfo0)
            {
                WJData.SetString("task0", curTaskInfo.openId);
            }
            else if (curTaskInfo == mTaskInfo1)
            {
                WJData.SetString("task1", curTaskInfo.openId);
            }

            // Ending the top chain also moves the bottom lines up, as InitTask does.
            if (curTaskInfo.openId.Equals("End"))
            {
                curTaskInfo.id = curTaskInfo.openId;
                if (curTaskInfo == mTaskInfo0)
                {
                    mWJUnderLine_Top.IsShowUnderLine = false;
                    mWJUnderLine_Top.SetText(string.Empty);
                    mWJUnderLine_Top_Main.IsShowUnderLine = false;
                    mWJUnderLine_Top_Main.SetText(string.Empty);
                    mWJUnderLine_Bottom.transform.localPosition = mWJUnderLine_Top.transform.localPosition;
                    mWJUnderLine_Bottom_Main.transform.localPosition = mWJUnderLine_Top_Main.transform.localPosition;
                }
                else if (curTaskInfo == mTaskInfo1)
                {
                    mWJUnderLine_Bottom.IsShowUnderLine = false;
                    mWJUnderLine_Bottom.SetText(string.Empty);
                    mWJUnderLine_Bottom_Main.IsShowUnderLine = false;
                    mWJUnderLine_Bottom_Main.SetText(string.Empty);
                }
            }
            else
            {
                curWJUnderLine.IsShowUnderLine = false;

                tempData = Config.GetString(curTaskInfo.openId);
                tempJdItem = JsonMapper.ToObject<JsonData>(tempData);
                curTaskInfo.id = curTaskInfo.openId;
                curTaskInfo.isCheck = (int)tempJdItem["isCheck"] == 1 ? true : false;
                curTaskInfo.des = WJSystem.GetSystemLanuage(WJSystem.IsAutoGetLanuage) == WJSystem.Language.Chinese ? (string)tempJdItem["des_ch"] : (string)tempJdItem["des_en"];
                curTaskInfo.openId = (string)tempJdItem["openId"];
                curTaskInfo.propId = (string)tempJdItem["propId"];
                curTaskInfo.exp = tempJdItem["exp"].ToString();
                curTaskInfo.count = tempJdItem["count"].ToString();
                curTaskInfo.type = (TastType)((int)tempJdItem["type"]);
                if (curTaskInfo.des.Contains("<count>"))
                {
                    curTaskInfo.des = curTaskInfo.des.Replace("<count>", curTaskInfo.count);
                }
                if (curTaskInfo == mTaskInfo0)
                {
                    mWJUnderLine_Top.IsShowUnderLine = false;
                    mWJUnderLine_Top.SetText(mTaskInfo0.des + " +" + mTaskInfo0.exp + "XP");
                    mWJUnderLine_Top_Main.IsShowUnderLine = false;
                    mWJUnderLine_Top_Main.SetText(mTaskInfo0.des + " +" + mTaskInfo0.exp + "XP");
                }
                else
                {
                    mWJUnderLine_Bottom.IsShowUnderLine = false;
                    mWJUnderLine_Bottom.SetText(mTaskInfo1.des + " +" + mTaskInfo1.exp + "XP");
                    mWJUnderLine_Bottom_Main.IsShowUnderLine = false;
                    mWJUnderLine_Bottom_Main.SetText(mTaskInfo1.des + " +" + mTaskInfo1.exp + "XP");
                }

                // A freshly loaded task that is already met is credited at once: Buy tasks with
                // isCheck when the prop is stored as 1, and Count tasks using the current desk +
                // safe total.
                if (curTaskInfo.isCheck && curTaskInfo.type == TastType.Buy)
                {
                    if (WJData.GetInt(curTaskInfo.propId, 0) == 1)
                    {
                        Self.TaskTrace(TastType.Buy, curTaskInfo.propId);
                    }
                }
                else if (curTaskInfo.type == TastType.Count)
                {
                    if (curTaskInfo.propId.Equals("Money"))
                    {
                        Self.TaskTrace(TastType.Count, "Money", WJData.GetInt("safeMoney", 0) + WJData.GetInt("totalMoney", 0));
                    }
                    else if (curTaskInfo.propId.Equals("Weed1"))
                    {
                        Self.TaskTrace(TastType.Count, "Weed1", WJData.GetInt("safeWeed1", 0) + WJData.GetInt("totalWeed1", 0));
                    }
                    else if (curTaskInfo.propId.Equals("Weed2"))
                    {
                        Self.TaskTrace(TastType.Count, "Weed2", WJData.GetInt("safeWeed2", 0) + WJData.GetInt("totalWeed2", 0));
                    }
                    else if (curTaskInfo.propId.Equals("Weed3"))
                    {
                        Self.TaskTrace(TastType.Count, "Weed3", WJData.GetInt("safeWeed3", 0) + WJData.GetInt("totalWeed3", 0));
                    }
                    else if (curTaskInfo.propId.Equals("Weed4"))
                    {
                        Self.TaskTrace(TastType.Count, "Weed4", WJData.GetInt("safeWeed4", 0) + WJData.GetInt("totalWeed4", 0));
                    }
                }
            }
        }
    }

    public void Button_Set()
    {
        if (!setPanel.activeSelf)
        {
            setPanel.SetActive(true);
        }
        WJMusics.Self.Play(SoundId.sound_15);
    }

    private void Button_Close_Set()
    {
        if (setPanel.activeSelf)
        {
            setPanel.SetActive(false);
        }
        WJMusics.Self.Play(SoundId.sound_30);
    }

    /// <summary>
    /// Closes the settings panel and plays the story.
    /// </summary>
    private void Button_Anim_Story()
    {
        if (setPanel.activeSelf)
        {
            setPanel.SetActive(false);
        }
        mStoryPanel.Play();
    }

    /// <summary>
    /// The sprite is "sound" while sound is off and "sound2" while it is on.
    /// </summary>
    private void Button_Sound()
    {
        WJMusics.Self.SoundToggle();
        icon_Sound.spriteName = WJMusics.Self.IsSoundOff ? "sound" : "sound2";
        icon_Sound.MakePixelPerfect();
    }

    /// <summary>
    /// These open the sell panel for a fixed special visitor, or play the attack-loss comic.
    /// </summary>
    private void Button_Test()
    {
        mSellPanel.Show(mVisitInfo_Robber);
    }

    private void Button_Test1()
    {
        mSellPanel.Show(mVisitInfo_Alien);
    }

    private void Button_Test2()
    {
        mSellPanel.Show(mVisitInfo_Robber);
    }

    private void Button_Test3()
    {
        mSellPanel.Show(mVisitInfo_Police);
    }

    private void Button_Test4()
    {

        mSellPanel.Show(mVisitInfo_Alien);
    }

    private void Button_Test5()
    {
        Self.mComicsPanel.Play(VisitHumanType.Attack_Loser);
    }

    /* ============================================================================================================================================= */

    public void Button_BuyMoney()
    {
        // Opens the purchase panel; it is also called when a purchase lacks money.
        if (!panel_BuyMoney.activeSelf)
        {
            panel_BuyMoney.SetActive(true);
        }
        WJMusics.Self.Play(SoundId.sound_15);
    }

    public void Button_Back()
    {
        if (panel_BuyMoney.activeSelf)
        {
            panel_BuyMoney.SetActive(false);
        }
        WJMusics.Self.Play(SoundId.sound_30);
    }

    /// <summary>
    /// Blocks touch for the given number of seconds.
    /// </summary>
    public void DelayOpenUITouch(float duration)
    {
        StartCoroutine(DelayOpenUITouchAsync(duration));
    }

    private IEnumerator DelayOpenUITouchAsync(float duration)
    {
        CloseUITouch();
        yield return new WaitForSeconds(duration);
        OpenUITouch();
    }

    private void OpenUITouch()
    {
        if (dontTouch.activeSelf)
        {
            dontTouch.SetActive(false);
        }
    }


    private void CloseUITouch()
    {
        if (!dontTouch.activeSelf)
        {
            dontTouch.SetActive(true);
        }
    }

    /// <summary>
    /// Flick time window, in seconds of real time, between press and release.
    /// </summary>
    [Range(0.05f, 1)]
    public float minCheckTime = 0.1f;
    [Range(0.1f, 1)]
    public float maxCheckTime = 0.3f;

    /// <summary>
    /// Length of the flick tween.
    /// </summary>
    [Range(0.1f, 5)]
    private float duration_AutoMove = 1f;
    /// <summary>
    /// Minimum net X travel, in world units, for a release to count as a flick.
    /// </summary>
    [Range(0.1f, 5)]
    public float minAutoMoveDistance = 0.1f;
    /// <summary>
    /// Distance the front panel moves per flick; the background moves that distance times
    /// moveFactor.
    /// </summary>
    [Range(0, 1000)]
    public int bgAutoMoveDistance = 320;
}
