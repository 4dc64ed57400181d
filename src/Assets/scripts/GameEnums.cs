// The game's own enums.

public enum VisitHumanType
{
    Pauper,
    Robber,
    Police,
    Alien,
    Attack_Win,
    Attack_Loser,
}

public enum WeedType
{
    Weed1 = 0,
    Weed2 = 1,
    Weed3 = 2,
    Weed4 = 3,
    Money = 4,
}

/// <summary>
/// Members are numbered 0 to 43 in order, so casting an int n in that range gives sound_n.
/// </summary>
public enum SoundId
{
    sound_0,
    sound_1,
    sound_2,
    sound_3,
    sound_4,
    sound_5,
    sound_6,
    sound_7,
    sound_8,
    sound_9,
    sound_10,
    sound_11,
    sound_12,
    sound_13,
    sound_14,
    sound_15,
    sound_16,
    sound_17,
    sound_18,
    sound_19,
    sound_20,
    sound_21,
    sound_22,
    sound_23,
    sound_24,
    sound_25,
    sound_26,
    sound_27,
    sound_28,
    sound_29,
    sound_30,
    sound_31,
    sound_32,
    sound_33,
    sound_34,
    sound_35,
    sound_36,
    sound_37,
    sound_38,
    sound_39,
    sound_40,
    sound_41,
    sound_42,
    sound_43,
}

public enum PotType
{
    Pot,
    Container,
}

public enum TastType
{
    /// <summary>
    /// The unaliased members are numbered 0 to 15 in declaration order; each alias below takes the
    /// number of the member it names.
    /// </summary>
    Buy,
    Count,
    DanceGirlOut,
    DanceGirlOut_All,
    Enter_Alien,
    Pay_Alien,
    Pay_Police,
    Pay_Robber,
    Sell,
    Sell_All,
    Shoot,
    Smoke_One,
    Smoke_One_All,
    Smoke_Two,
    Smoke_Two_All,
    Use,
    //the traces and the task check name some events twice: one value each
    BuyProp = Buy,
    Dance = DanceGirlOut,
    DanceDone = DanceGirlOut_All,
    PayPolice = Pay_Police,
    PayRobber = Pay_Robber,
    PayTax = Pay_Alien,
    Plant = Use,
    SellItem = Sell,
    SellPerson = Sell_All,
    Shot = Shoot,
    Warp = Enter_Alien,
}

/// <summary>
/// Stored as a byte; the thirteen members take 0 to 12.
/// </summary>
public enum ClipName : byte
{
    Collect_Container,
    Collect_Pot,
    Shoot_1,
    Watering_001,
    Watering_002,
    Seed_001,
    Seed_002,
    Seed_003,
    Seed_004,
    Seed_003_Collect,
    Seed_004_Collect,
    Ferts_001,
    Ferts_002,
}

public enum ExpType
{
    Task,
    Collect,
    Smoke0,
    Smoke1,
    Sell,
}

public enum AnimActionType
{
    Alpha,
    Position,
    Scale,
    ScaleAndPos,
    PositionEx,
    ColorAndPosEx,
}

public enum TextID
{
    None,
    Title_Shop,
    Title_Task,
    Title_Set,
    Title_BuyMoney,
    Title_Attack,
    Button_Ok,
    Button_Back,
    Label_Sound,
}

/// <summary>
/// None is the only member (0), so any other cast value prints as its number.
/// </summary>
public enum AttackItemType
{
    None,
}
