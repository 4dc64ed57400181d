/*
 * A cash pack. Init shows the icon named by id and reads the amount from the Config JSON under
 * that id, so gets 500 shows "500 CASH". Only buy_01 can lock, once WJData holds 1 under "buy_01".
 * Clicking a locked pack does nothing, buy_01 goes to its own Managers handler, and every other id
 * goes to Managers.BuyMoney.
 */
using UnityEngine;
using LitJson;

//购买金钱的礼包,buy_01为Facebook分享奖励(只能领取一次)
public class MoneyItem : MonoBehaviour
{
    public UISprite icon;
    public UILabel label_Gets;
    public GameObject lockObj;                      //已领取的标记

    private string id;
    private bool isLock;

    public string Id
    {
        get { return id; }
    }

    //初始化数据,id->礼包Id,parent->放置到哪个父级下，pos->相对于父级的位置
    public void Init(string id, Transform parent, Vector3 pos)
    {
        this.id = id;
        this.transform.parent = parent;
        this.transform.localScale = Vector3.one;
        this.transform.localPosition = pos;

        //设置Icon
        icon.spriteName = id;
        icon.MakePixelPerfect();

        //设置获得的金钱
        string data = Config.GetString(id);
        JsonData jdItem = JsonMapper.ToObject<JsonData>(data);
        label_Gets.text = ((int)jdItem["gets"]).ToString() + " CASH";

        CheckoutIsLock();

        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }
    }

    //检测Facebook奖励是否已领取
    public void CheckoutIsLock()
    {
        // Any id other than buy_01 is never locked, whatever is saved.
        isLock = id.Equals("buy_01") && WJData.GetInt("buy_01", 0) == 1;

        if (lockObj.activeSelf != isLock)
        {
            lockObj.SetActive(isLock);
        }
    }

    private void Click()
    {
        if (isLock)
        {
            return;
        }

        if (id.Equals("buy_01"))
        {
            Managers.Self.Button_Facebook();
        }
        else
        {
            Managers.Self.BuyMoney(id);
        }
    }
}
