/*
 * Shows a water item's sprite and count, and hides itself when the count is zero or less.
 */
using UnityEngine;

public class Effect_UI_Water : Effect
{
	public UISprite mSprite;
	public UILabel label;

	private string waterId;
	private string water;

	/// <summary>
	/// Parses back the value SetInfo stored as text.
	/// </summary>
	public int Water { get { return int.Parse(water); } }

	public void SetInfo(string waterId, int count, int water)
	{
		this.waterId = waterId;
		this.water = water.ToString();
		label.text = count.ToString();

		mSprite.spriteName = waterId;
		mSprite.MakePixelPerfect();

		if (count > 0)
		{
			if (!gameObject.activeSelf)
			{
				gameObject.SetActive(true);
			}
		}
		else if (gameObject.activeSelf)
		{
			gameObject.SetActive(false);
		}
	}

	private void SetWater()
	{
        // Passes the stored id and this object's local height to Managers.
        Managers.Self.SetWater(waterId, transform.localPosition.y);
	}
}
