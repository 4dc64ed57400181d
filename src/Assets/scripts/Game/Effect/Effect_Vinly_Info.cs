/*
 * One entry in a vinly picker. SetInfo shows its sprite and count and keeps the owning picker for
 * later use.
 */
using UnityEngine;

public class Effect_Vinly_Info : Effect
{
	public UISprite mSprite;
	public UILabel label;

	private Effect_Vinly_Select mEffect_Vinly_Select;
	private string vinlyId;

	public void SetInfo(Effect_Vinly_Select mEffect_Vinly_Select, string vinlyId, int count)
	{
		this.mEffect_Vinly_Select = mEffect_Vinly_Select;
		this.vinlyId = vinlyId;
		mSprite.spriteName = vinlyId;
		mSprite.MakePixelPerfect();
		label.text = count.ToString();
	}

	private void Button_Use()
	{
		// Sends this entry's id and position to the owning picker.
		mEffect_Vinly_Select.Use(vinlyId, transform.localPosition);
	}
}
