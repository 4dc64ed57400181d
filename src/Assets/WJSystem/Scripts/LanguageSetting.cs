/*
 * Localizes NGUI labels. Each text ID names a Config string holding JSON with uiTips_ch and
 * uiTips_en fields, and the text for the current system language is picked and trimmed. The
 * component fills its own UILabel each time it is enabled. In English it also scales the object by
 * factor_english, starting from the scale saved in Awake. The static forms return the text
 * instead, and one of them swaps each <key> placeholder for its value.
 */
using UnityEngine;

using LitJson;
using System.Collections.Generic;

[AddComponentMenu("WJ_Script/Language/LanguageSetting")]
public class LanguageSetting : MonoBehaviour 
{
    public TextID textId;

    /// <summary>
    /// Multiplies the original scale only in English; Chinese restores the original scale.
    /// </summary>
    public float factor_english = 1;

    private UILabel label;

    private Vector3 originScale;

    void Awake()
    {
        label = GetComponent<UILabel>();

        if (label == null)
        {
            Debug.LogWarning("< " + gameObject.name + " >---" + " | Warning : label is null!");
        }

        originScale = this.transform.localScale;
    }

    void OnEnable()
    {
        SetLanguageText();
    }

    public void SetLanguageText()
    {
        if (textId == TextID.None)
        {
            return;
        }

        // The "null" default marks a missing entry. A stored value that is literally "null" is
        // treated the same way.
        string str = Config.GetString(textId.ToString(), "null");

        if (str == "null")
        {
            return;
        }

        JsonData jd = JsonMapper.ToObject<JsonData>(str);

        // If the language matches neither case, the label gets an empty string and the scale is
        // left as it is.
        string tempTxt = string.Empty;
        switch (WJSystem.GetSystemLanuage(WJSystem.IsAutoGetLanuage))
        {
            case WJSystem.Language.Chinese: tempTxt = (string)jd["uiTips_ch"]; this.transform.localScale = originScale; break;
            case WJSystem.Language.English: tempTxt = (string)jd["uiTips_en"]; this.transform.localScale = originScale * factor_english; break;
        }

        label.text = (tempTxt).Trim();
    } 

    public static string GetLanguageText(TextID id)
    {
        if (id == TextID.None)
        {
            return string.Empty;
        }

        string str = Config.GetString(id.ToString(),"null");

        if (str == "null")
        {
            // A missing entry returns this visible message rather than empty text.
            return id.ToString() + " is null ! < GetLanguageText(TextID id) >";
        }

        JsonData jd = JsonMapper.ToObject<JsonData>(str);

        string tempTxt = string.Empty;
        switch (WJSystem.GetSystemLanuage(WJSystem.IsAutoGetLanuage))
        {
            case WJSystem.Language.Chinese: tempTxt = (string)jd["uiTips_ch"]; break;
            case WJSystem.Language.English: tempTxt = (string)jd["uiTips_en"]; break;
        }

        return (tempTxt).Trim();
    }

    public static string GetLanguageText(TextID id, Dictionary<string,string> replaceDic)
    {
        string str = GetLanguageText(id).Trim();

        string tempKey = string.Empty;
        foreach (string key in replaceDic.Keys)
        {
            tempKey = "<" + key + ">";

            // Example: the key name with value Tom turns "Hi <name>" into "Hi Tom". A key absent
            // from the text only logs a warning.
            if (str.Contains(tempKey))
            {
                str = str.Replace(tempKey, replaceDic[key]);
            }
            else
            {
                Debug.LogWarning("Warning | key : " + tempKey + " is not exist ! | in text : " + str);
            }
        }

        return str;
    }

}
