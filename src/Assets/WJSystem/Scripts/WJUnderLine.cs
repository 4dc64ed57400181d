/*
 * Draws an underline under a label by filling a second label with underLineChar, sized from the
 * first label's width and line count.
 */
using UnityEngine;

public class WJUnderLine : MonoBehaviour
{
	public UILabel label;
	public UILabel label_UnderLine;
	public string text;
	public bool isShowUnderLine = false;

	public char underLineChar = '_';
	public float underLineCharWinth = 1f;


	public bool IsShowUnderLine
	{
		get
		{
			return isShowUnderLine;
		}

		set
		{
			isShowUnderLine = value;

			if (isShowUnderLine)
			{
				ShowUnderLine();
			}
			else
			{
				HideUnderLine();
			}
		}
	}

	void Awake()
	{
		text = label.text;

		if (isShowUnderLine)
		{
			ShowUnderLine();
		}
	}

	/// <summary>
	/// Leaves label_UnderLine untouched; set IsShowUnderLine again to refit it to the new text.
	/// </summary>
	public void SetText(string text)
	{
		this.text = text;
		label.text = text;
	}

	private void ShowUnderLine()
	{
		label.text = text;
		
		string temp = string.Empty;
		// Characters per line times lines, using integer division for lines: width 200, char width
		// 10, height 48 and font size 24 give 20 x 2 = 40.
		int tempCount = (int)(label.width / underLineCharWinth) * (label.height / label.fontSize);

		for (int i = 0; i < tempCount; ++i)
		{
			temp += underLineChar;
		}
		
		label_UnderLine.text = temp;
	}

	private void HideUnderLine()
	{
		label_UnderLine.text = string.Empty;
	}
}
