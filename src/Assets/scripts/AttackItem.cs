/*
 * A strike target whose saved state is a JSON string in WJData under key. Init places the item and
 * calls CheckoutState, which parses the seven fields and redraws. Click on an open target asks
 * Managers.Click_Attack. On success it sets state 1, SaveState writes all seven fields back under
 * the same key, and the display is refreshed. Managers.CheckoutAttackTimes runs after either
 * branch.
 */
using UnityEngine;
using System.Text;
using LitJson;

//强攻目标,数据为WJData中key对应的json: icon,hard,get0,get1,count0,count1,state
public class AttackItem : MonoBehaviour
{
    public UISprite icon;
    public UILabel label_Hard;
    public UILabel label_Get0;
    public UILabel label_Get1;
    public GameObject doneObj;                      //已完成的标记

    /// <summary>
    /// hard indexes this array, so the saved value must be 0, 1 or 2; 3 would throw.
    /// </summary>
    private string[] hardNames = { "Easy", "Normal", "Hard" };

    private string key;
    private string iconName = string.Empty;
    private int hard;
    private int get0;
    private int get1;
    private int count0;
    private int count1;
    private int attackState;                        //0 未完成 1 已完成

    public int Hard { get { return hard; } }
    public int Get0 { get { return get0; } }
    public int Get1 { get { return get1; } }
    public int Count0 { get { return count0; } }
    public int Count1 { get { return count1; } }
    public int AttackState { get { return attackState; } }

    //初始化数据,key->WJData的Key,parent->放置到哪个父级下，pos->相对于父级的位置
    public void Init(string key, Transform parent, Vector3 pos)
    {
        this.key = key;
        this.transform.parent = parent;
        this.transform.localScale = Vector3.one;
        this.transform.localPosition = pos;

        CheckoutState();

        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }
    }

    //读取数据并刷新显示
    public void CheckoutState()
    {
        // The saved string must hold every key read below, with icon as a string and the other six
        // as ints, because the JsonData casts require those types.
        string data = WJData.GetString(key, string.Empty);
        JsonData jdItem = JsonMapper.ToObject<JsonData>(data);
        iconName = (string)jdItem["icon"];
        hard = (int)jdItem["hard"];
        get0 = (int)jdItem["get0"];
        get1 = (int)jdItem["get1"];
        count0 = (int)jdItem["count0"];
        count1 = (int)jdItem["count1"];
        attackState = (int)jdItem["state"];

        icon.spriteName = iconName;
        icon.MakePixelPerfect();
        label_Hard.text = hardNames[hard];
        label_Get0.text = "+ " + count0 + " " + WJManagers.Self.GetGetTypeName(get0);
        label_Get1.text = "+ " + count1 + " " + WJManagers.Self.GetGetTypeName(get1);

        RefreshState();
    }

    private void RefreshState()
    {
        // A finished target is drawn at half alpha and its done mark is shown; an open one is at
        // full colour with the mark hidden.
        icon.color = attackState == 1 ? new Color(1, 1, 1, 0.5f) : Color.white;
        if (doneObj.activeSelf != (attackState == 1))
        {
            doneObj.SetActive(attackState == 1);
        }
    }

    //写回数据
    private void SaveState()
    {
        // Writes the same seven keys that CheckoutState reads, so the round trip restores the
        // item; after a successful strike the stored text ends with "state":1.
        StringBuilder tempSb = new StringBuilder();
        JsonWriter tempJsonWriter = new JsonWriter(tempSb);
        tempJsonWriter.WriteObjectStart();
        tempJsonWriter.WritePropertyName("icon");
        tempJsonWriter.Write(iconName);
        tempJsonWriter.WritePropertyName("hard");
        tempJsonWriter.Write(hard);
        tempJsonWriter.WritePropertyName("get0");
        tempJsonWriter.Write(get0);
        tempJsonWriter.WritePropertyName("get1");
        tempJsonWriter.Write(get1);
        tempJsonWriter.WritePropertyName("count0");
        tempJsonWriter.Write(count0);
        tempJsonWriter.WritePropertyName("count1");
        tempJsonWriter.Write(count1);
        tempJsonWriter.WritePropertyName("state");
        tempJsonWriter.Write(attackState);
        tempJsonWriter.WriteObjectEnd();

        WJData.SetString(key, tempSb.ToString());
    }

    private void Click()
    {
        if (attackState == 0)
        {
            //强攻成功后标记为已完成
            if (Managers.Self.Click_Attack(this))
            {
                attackState = 1;
                SaveState();
                RefreshState();
            }
        }
        else
        {
            // A target already done only asks Managers to check out instead of striking again.
            Managers.Self.ClickCheckout();
        }
        Managers.Self.CheckoutAttackTimes();
    }
}
