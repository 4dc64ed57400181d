/*
 * Re-applies localized text to each active LanguageSetting with a text ID found under root after
 * the language changes. dontTouch stays on while this runs, to block input, and the work is spread
 * across frames.
 */
using UnityEngine;
using LitJson;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("WJ_Script/Language/Language")]
public class WJLanguage : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so the last instance to wake wins.
    /// </summary>
    public static WJLanguage self;

    public GameObject root;
    public GameObject dontTouch;

    void Awake()
    {
        self = this;
    }

    public void CloseTouch()
    {
        dontTouch.SetActive(true);
    }

    public void OpenTouch()
    {
        dontTouch.SetActive(false);
    }
    
    public void ChangeLanguage()
    {
        StartCoroutine(ChangeLanguageAsync());
    }

    IEnumerator ChangeLanguageAsync()
    {
        dontTouch.SetActive(true);

        UILabel[] allLabels = root.GetComponentsInChildren<UILabel>();
        LanguageSetting tempLanguageSetting = null;

        for (int j=0; j != allLabels.Length; j++)
        {
            if (allLabels[j].gameObject.activeSelf)
            {
                tempLanguageSetting = allLabels[j].GetComponent<LanguageSetting>();

                if (tempLanguageSetting != null && tempLanguageSetting.textId != TextID.None)
                {
                    tempLanguageSetting.SetLanguageText();
                }
            }

            // Yields a frame at j = 0, 30, 60 and so on, so at most 30 labels are updated per
            // frame.
            if (j % 30 == 0)
            {
                yield return null;
            }
        }

        yield return null;

        dontTouch.SetActive(false);
    }
}
