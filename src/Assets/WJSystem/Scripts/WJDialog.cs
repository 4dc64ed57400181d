/*
 * Resizes a background sprite to the label's size plus fixed padding whenever dialog text is set,
 * and once in Awake in Auto mode if both references exist.
 */
using UnityEngine;

public class WJDialog : MonoBehaviour
{
	public enum Method : byte { Auto, Manual }

	public Method method = Method.Auto;
	public UISprite mSprite;
	public UILabel label;
	/// <summary>
	/// These act as padding added to the label's size: with 40 and a 200-wide label, the sprite
	/// becomes 240 wide.
	/// </summary>
	public int originSpriteWidth = 0;
	public int originSpriteHeight = 0;



	void Awake()
	{
		if (mSprite == null)
		{
			Debug.LogError("Error : mSprite == null ! | Obj.name : " + this.name);
			return ;
		}

		if (label == null)
		{
			Debug.LogError("Error : label == null ! | Obj.name : " + this.name);
			return ;
		}

		if (method == Method.Auto)
		{
			AutoScale();
		}
	}

	public void SetDialog(string dialog)
	{
		if (label != null)
		{
			label.text = dialog;

			AutoScale();
		}
	}

	private void AutoScale()
	{
		if (mSprite != null && label != null)
		{
			mSprite.width = originSpriteWidth + label.width;
			mSprite.height = originSpriteHeight + label.height;
		}
	}
}
