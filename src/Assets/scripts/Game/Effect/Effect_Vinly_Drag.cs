/*
 * Sets a sprite to the drag icon named in an item's JSON config.
 */
using UnityEngine;
using LitJson;

public class Effect_Vinly_Drag : Effect
{
	public UISprite mSprite;

	public void SetInfo(string id)
	{
		string data = Config.GetString(id);
		JsonData jdItem = JsonMapper.ToObject<JsonData>(data);
		mSprite.spriteName = (string)jdItem["dragIcon"];
		// Resizes the sprite to fit the newly assigned icon.
		mSprite.MakePixelPerfect();
	}
}
