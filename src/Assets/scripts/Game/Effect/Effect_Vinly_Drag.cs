using UnityEngine;

public class Effect_Vinly_Drag : Effect
{
	public UISprite mSprite;

	public void SetInfo(string id)
	{
		string jsonString = Config.GetString(id);
		var jsonData = LitJson.JsonMapper.ToObject<LitJson.JsonData>(jsonString);
		string dragIcon = (string)jsonData["dragIcon"];
		mSprite.spriteName = dragIcon;
		mSprite.MakePixelPerfect();
	}
}
