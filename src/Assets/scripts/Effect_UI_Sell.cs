using UnityEngine;

//花瓶产生金币或农作物的提示
public class Effect_UI_Sell : Effect_Text_Note
{
}
