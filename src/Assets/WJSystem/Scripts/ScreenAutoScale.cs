/*
 * Sets the UIRoot manualHeight in Awake from the screen aspect ratio, taking 3:2 as the reference.
 */
using UnityEngine;

public class ScreenAutoScale : MonoBehaviour 
{
    private const float DEFAULTSCREENRATE = 1.5f;	// 3.0f/2.0f; <-- 3:2 tablets

    private UIRoot mRoot;

	void Awake () 
	{
		mRoot = gameObject.GetComponent<UIRoot>();
		
		if(mRoot==null)
		{
			Debug.LogError("Line 22 ---< ScreenAutoScale.cs| "+gameObject.name+" >---"+" | mRoot == null!");
			return;
		}

        if (Screen.width >= Screen.height)
        {
            float screenScale = (Screen.width * 1.0f) / (Screen.height);

            if (screenScale <= DEFAULTSCREENRATE)
            {
                // Landscape example: 1280x1024 gives 1.25, so the height is 960/1.25 = 768.
                // Screens wider than 3:2 stay at 640.
                mRoot.manualHeight = (int)(960.0f / screenScale);
            }
            else
            {
                mRoot.manualHeight = 640;
            }

        }
        else
        {
            float screenScale = (Screen.height * 1.0f) / (Screen.width);

            if (screenScale > DEFAULTSCREENRATE)
            {
                // Portrait example: 1080x1920 gives about 1.778, so the height is (int)(640*1.778)
                // = 1137. Ratios up to 3:2 stay at 960.
                mRoot.manualHeight = (int)(640 * (screenScale));
            }
            else
            {
                mRoot.manualHeight = 960;
            }
        }
	}
}
