/*
 * Drives one flowerpot slot in a planting game. It loads the slot's saved state, shows the pot,
 * crop and water sprites, counts growth down once per second, and turns taps into harvest,
 * planting, fertilizing, watering or shop actions. Init rebuilds everything from the JSON saved
 * under the slot id and adds the offline seconds to the timers. SetPot, SetSeed, SetFert and the
 * private SetWater change that state, and SaveData writes the same JSON keys back. Water, growth
 * time and item ids are kept as strings and parsed at each use. The four Effect menu properties
 * are null while closed, and the click handlers close the others through HideEffect when they open
 * one.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using LitJson;
using System;

public class PotItem : MonoBehaviour {
	public GameObject timeObj;					// 时间Sprite
	public GameObject waterObj;					// 水滴Sprite
	public GameObject growTimeObj;				// 生长时间Sprite
	public Transform effectParent;				// 种子Texture 父物体
	public Transform effect_Seed_Point;			// 种子放置效果点
	public Transform effect_Water_Point;		// 浇水效果点
	public Transform effect_Ferts_Point;		// 施肥效果点
	public Transform effect_Collect_Point;		// 收获(仓鼠)
	public Transform effect_Collect_Pot_Point;	// 收获(花盆作物)
	public Transform effect_Container_Point;	// 收获容器作物时，作物的移动点
	public Transform point0;					// 菜单效果点
	public Transform point1;
	public UISprite mSprite_Bottom;				// 容器底座
	public UISprite mSeedSprite;				// 种子贴图展示
	public UISprite mPotSprite;					// 花盆贴图展示
	public UISprite mFillSprite;				// 墙上花盆bar贴图展示
	public UILabel label_Water;					// 墙上花盆的水值
	public UILabel label_Time;					// 成长时间
	public BoxCollider topCollider;				// 点击的Box
	public Vector3 shortPos_Collider;			// 短 碰撞器中心
	public Vector3 shortSize_Collider;			// 短 碰撞器尺寸
	public Vector3 longPos_Collider;			// 长 碰撞器中心
	public Vector3 longSize_Collider;			// 长 碰撞器尺寸
	/// <summary>
	/// Local Y of the crop sprite for pots whose type is not Container; seedPos1 is used for
	/// Container pots, in Init and SetPot alike.
	/// </summary>
	public float seedPos0				= 105f;	// 种子竖直偏移量
	public float seedPos1;
	private string id;							// 物品的ID
	private string potId;						// 花盆ID
	private string seedId;						// 种子ID
	private string fertId;						// 肥料ID
	/// <summary>
	/// These counters hold numeric strings. leftWater can hold a fraction such as 47.5 once Update
	/// drains it, which is why SaveData rounds it before storing.
	/// </summary>
	private string leftWater					= "0";				// 剩余多少水？
	private string needWater					= "0";				// 需要多少水？
	private string leftGrowTime					= "0";				// 剩余多少时间可以成熟？
	private string maxGrowTime					= "0";				// 最大成熟时间？
	private bool isOpen;						// 花盆开关状态
	private string selectWaterId				= string.Empty;
	private JsonData jdItem;					// json解析
	private StringBuilder tempStringBuilder;	// 记录本地数据
	private JsonWriter jw;
	private PotType mPotType;					// 花盆类型
	private string tempImage					= string.Empty;
	private string preTempImage					= string.Empty;
	private string image5						;
	private string image10						;
	private string image30						;
	private string image60						;
	private string image80						;
	private string image100						;
	private string data;
	private string tempStr;
	/// <summary>
	/// Equals needWater spread over maxGrowTime: a pot needing 300 water for a 600-second crop uses
	/// 0.5 per second. SetWater sets it, and so does Init when a watered crop resumes.
	/// </summary>
	private float perNeedWater;					// 每秒需要浇的水
	private float tempWater;
	private float tempPercent;					// 水量计算
	private int maxWater;						// 最大持水量
	private int tempTime;
	/// <summary>
	/// Displayed water percentage. Click_Top treats 100 as fully watered and offers fertilizer
	/// instead of water. Pots that need no water are set to 100 in SetSeed, Init and Update.
	/// </summary>
	private int percentInt;
	private bool isWaterOut						= false;				// 水量是一次性用完吗？
	private bool isGrowFinish					= false;				// 作物达到可收获状态
	private bool isPlayWaterAnim				= false;				// 是否正在播放浇水动画
	/// <summary>
	/// True while the countdown runs. It is cleared when the crop ripens, when the water runs out,
	/// and in RemovePot.
	/// </summary>
	private bool isGrow							= false;				// 开关走秒
	private bool isNeedWater;					// 是否需要浇水
	/// <summary>
	/// Collects frame deltas. Update takes off one whole second per tick, so the leftover fraction
	/// carries into the next second.
	/// </summary>
	private float curTime_Grow					= 0f;					// 记录每秒接近0.03s
	// 动态生成 菜单效果类
	public Effect_Remove M_Effect_Remove{get;set;}
	public Effect_Seed_Buy M_Effect_Seed_Buy {get;set;}
	public Effect_Seed_Select M_Effect_Seed_Select {get;set;}
	public Effect_Ferts_Select M_Effect_Ferts_Select {get;set;}
	/*-------------------------------------- 公开属性相关 ---------------------------------------------*/
	// 花盆的Key
	public string Id {
		get {
			return id;
		}
	}
	// 花盆状态(是否已经开通)
	public bool IsOpen {
		get {
			return isOpen;
		}
	}
	// 花盆ID
	public string PotId {
		get {
			return potId;
		}
	}
	// 花盆类型
	public PotType M_PotType {
		get {
			return mPotType;
		}
	}
	// 花盆页面中，是否有作物存在(放置植物时，不可以放置肥料)
	public bool IsHaveWeed {
		get {
			// False only when no seed is set and no ripe crop is waiting; a ripe crop still counts
			// as a crop.
			if(seedId.Equals("None") && !isGrowFinish){
				return false;
			}
			return true;
		}
	}
	/*-------------------------------------- 系统相关 ---------------------------------------------*/
	void Update () {
		// 花盆生长中
		if(isGrow){
			// 成长时间倒计时
			curTime_Grow += Time.deltaTime;
			// Runs at most one tick per frame. After a long frame the extra time stays in
			// curTime_Grow and fires further ticks on later frames.
			if(curTime_Grow >= 1f){
				curTime_Grow--;
				// Growth time never goes below 0. After each tick the stage is rechecked from
				// elapsed over max: max 600 and left 450 give 25, which picks image30.
				tempTime = int.Parse(leftGrowTime)-1;
				tempTime	= tempTime < 0 ? 0 : tempTime;
				leftGrowTime = tempTime.ToString();
				// 检测成长阶段
				CheckSeedImage((int)((float.Parse(maxGrowTime) - float.Parse(leftGrowTime)) / float.Parse(maxGrowTime) * 100f));
				// 成长完毕
				if(tempTime == 0){
					// Reaching 0 marks the crop ripe and stops ticking. The fertilizer and shop
					// menus close because a top tap now harvests, and Reset zeroes the fertilizer
					// id and timers for the next SaveData.
					isGrow = false;
					curTime_Grow = 0f;
					tempPercent = 0f;
					isGrowFinish = true;
					// 隐藏 - 肥料选择项
					if(M_Effect_Ferts_Select != null){
						M_Effect_Ferts_Select.Recycle();M_Effect_Ferts_Select = null;
					}
					// 隐藏 - 花盆选择项
					if(M_Effect_Seed_Buy != null){
						M_Effect_Seed_Buy.Recycle();M_Effect_Seed_Buy = null;
					}
					Reset();
					if(timeObj.activeSelf){
						timeObj.SetActive(false);
					}
				}
				// 不在倒计时状态下，为了确保能达到目标成长时间
				else if(isNeedWater){
					// 水分为0时，植物进入暂停状态
					tempWater = float.Parse(leftWater);
					// Water drains only while the crop is still growing. Each tick removes
					// perNeedWater, and the level is floored at 0.
					tempWater -= perNeedWater;
					tempWater = tempWater < 0 ? 0 : tempWater;
					leftWater = tempWater.ToString();
					tempPercent = tempWater / maxWater;
					// The bar is cut down to tenths and then raised by one tenth, so 47 of 100
					// water shows a half-full bar and any water left shows at least a tenth.
					tempPercent = (int)(tempPercent * 10) / 10f;
					tempPercent += 0.1f;
					// 水量为0时，植物暂停生长
					if(tempWater == 0){
						// Empty water pauses growth. percentInt drops to 0 below, so the next top
						// tap waters instead of fertilizing.
						isGrow = false;
						curTime_Grow = 0f;
						tempPercent = 0f;
					}
				}
				// Pots that need no water keep percentInt at 100, so fertilizer stays on offer.
				if(isNeedWater){
					mFillSprite.fillAmount = tempPercent;
					percentInt = (int)(tempPercent * 100);
					label_Water.text = percentInt + "%";
				}
				else{
					percentInt = 100;
				}
				// 倒计时时间
				label_Time.text = WJManagers.Self.GetTimeStr(tempTime);
			}
		}
	}
	// 初始化花盆
	public void Init(string id, int maxWater, int pastTime){
		// id,最大持水量
		this.id = id;
		// SaveData writes under id, and SetWater and Update divide by maxWater, so both need Init
		// first. pastTime is a count of seconds to catch up; it is applied only to a crop that is
		// still growing in a pot.
		this.maxWater = maxWater;
		// 解析数据
		data = WJData.GetString(id, id.Equals("PotItem_0")?WJManagers.Self.potItemDefaultJson:WJManagers.Self.potItemOriginJson);
		// 获取物品数据
		jdItem = JsonMapper.ToObject<JsonData>(data);
		// The saved JSON is read under id, with potItemDefaultJson passed for slot PotItem_0 and
		// potItemOriginJson for the other slots. The keys read here are the ones SaveData writes.
		potId = (string)jdItem["pId"];
		seedId = (string)jdItem["sId"];
		fertId = (string)jdItem["fId"];
		// 剩余水量
		leftWater = jdItem["leftWater"].ToString();
		// 加载本地水量的时候，检测水量有可能大于最大水量
		if(int.Parse(leftWater) > WJManagers.Self.potItemMaxWater){
			leftWater = WJManagers.Self.potItemMaxWater.ToString();
		}
		// 剩余时间
		leftGrowTime = jdItem["leftGrowTime"].ToString();
		// 是否成长完毕
		isGrowFinish = (int)jdItem["f"] == 1 ? true : false;
		// 成长达到成熟状态
		if(isGrowFinish){
			// 贴图开启
			if(!mPotSprite.gameObject.activeSelf){
				mPotSprite.gameObject.SetActive(true);
			}
			// 贴图开启
			if(!mSeedSprite.gameObject.activeSelf){
				mSeedSprite.gameObject.SetActive(true);
			}
			// 获取花盆配置信息
			data = Config.GetString(potId);
			jdItem = JsonMapper.ToObject<JsonData>(data);
			needWater = jdItem["water"].ToString();
			mPotType = (PotType)(int)jdItem["type"];
			// A config isWater of 0 means the pot must be watered.
			isNeedWater = (int)jdItem["isWater"] == 0 ? true : false;
			// 花盆
			mPotSprite.spriteName = potId;
			mPotSprite.MakePixelPerfect();
			// 设置底座哪个灰色的
			mSprite_Bottom.spriteName = "Bottom_" + mPotType.ToString();
			mSprite_Bottom.MakePixelPerfect();
			// 作物高度
			if(mPotType == PotType.Container){
				mSeedSprite.transform.localPosition = new Vector3(mSeedSprite.transform.localPosition.x, seedPos1, mSeedSprite.transform.localPosition.z);
			}
			else{
				mSeedSprite.transform.localPosition = new Vector3(mSeedSprite.transform.localPosition.x, seedPos0, mSeedSprite.transform.localPosition.z);
			}
			// 获取种子配置信息
			data = Config.GetString(seedId);
			jdItem = JsonMapper.ToObject<JsonData>(data);
			image5		= ((string)jdItem["image5"]).Trim();
			image10		= ((string)jdItem["image10"]).Trim();
			image30		= ((string)jdItem["image30"]).Trim();
			image60		= ((string)jdItem["image60"]).Trim();
			image80		= ((string)jdItem["image80"]).Trim();
			image100	= ((string)jdItem["image100"]).Trim();
			// 检测种子生长阶段(成熟阶段)
			CheckSeedImage(100);
			// 碰撞面积
			topCollider.center = longPos_Collider;
			topCollider.size = longSize_Collider;
			topCollider.enabled = true;
		}
		// 成长中
		else{
			// 贴图开启，非空花盆的才可以打开贴图
			if(!potId.Equals("None")){
				// 获取花盆配置信息
				data = Config.GetString(potId);
				// A growing slot loads the pot config only when a pot exists; with no pot,
				// mPotType and isNeedWater keep their earlier values.
				jdItem = JsonMapper.ToObject<JsonData>(data);
				needWater = jdItem["water"].ToString();
				mPotType = (PotType)(int)jdItem["type"];
				isNeedWater = (int)jdItem["isWater"] == 0 ? true : false;
				// 花盆
				if(!mPotSprite.gameObject.activeSelf){
					mPotSprite.gameObject.SetActive(true);
				}
				mPotSprite.spriteName = potId;
				mPotSprite.MakePixelPerfect();
				// 碰撞面积
				topCollider.center = shortPos_Collider;
				topCollider.size = shortSize_Collider;
				topCollider.enabled = true;
				// 设置底座
				mSprite_Bottom.spriteName = "Bottom_" + mPotType.ToString();
				mSprite_Bottom.MakePixelPerfect();
				// 作物高度
				if(mPotType == PotType.Container){
					mSeedSprite.transform.localPosition = new Vector3(mSeedSprite.transform.localPosition.x, seedPos1, mSeedSprite.transform.localPosition.z);
				}
				else{
					mSeedSprite.transform.localPosition = new Vector3(mSeedSprite.transform.localPosition.x, seedPos0, mSeedSprite.transform.localPosition.z);
				}
			}
			// 贴图开启，种子不为None
			if(!seedId.Equals("None")){
				// 获取种子配置信息
				data = Config.GetString(seedId);
				jdItem = JsonMapper.ToObject<JsonData>(data);
				// Unlike the ripe branch, this one reads maxGrowTime because the stage and the
				// water rate are both derived from it.
				maxGrowTime		= jdItem["time"].ToString();
				image5		= ((string)jdItem["image5"]).Trim();
				image10		= ((string)jdItem["image10"]).Trim();
				image30		= ((string)jdItem["image30"]).Trim();
				image60		= ((string)jdItem["image60"]).Trim();
				image80		= ((string)jdItem["image80"]).Trim();
				image100	= ((string)jdItem["image100"]).Trim();
				if(!mSeedSprite.gameObject.activeSelf){
					mSeedSprite.gameObject.SetActive(true);
				}
				// 碰撞面积
				topCollider.center = longPos_Collider;
				topCollider.size = longSize_Collider;
				// 检测种子生长阶段
				CheckSeedImage((int)((float.Parse(maxGrowTime) - float.Parse(leftGrowTime)) / float.Parse(maxGrowTime) * 100f));
			}
			/*--------------------------------- 更具本地存储数据，计算离线时间 ------------------------------------*/
			// 有花盆，并且有种子
			if(!potId.Equals("None") && !seedId.Equals("None")){
				// 需要浇水
				if(isNeedWater){
					// 有水
					if(int.Parse(leftWater) > 0){
						// 时间显示
						if(!timeObj.activeSelf){
							timeObj.SetActive(true);
						}
						// 水分显示
						if(!waterObj.activeSelf){
							waterObj.SetActive(true);
						}
						// 生长时间显示
						if(!growTimeObj.activeSelf){
							growTimeObj.SetActive(true);
						}
						// 开启倒计时
						isGrow = true;
						curTime_Grow = 0;
						// 每秒浇水的量
						perNeedWater = float.Parse(needWater) / float.Parse(maxGrowTime);
						// 水可以浇多久
						int time0 = (int)(float.Parse(leftWater) / perNeedWater);
						// 作物剩余生长时间
						int time1 = int.Parse(leftGrowTime);
						// 如果 生长剩余时间 <= 水可以浇多久，那么作物应该会生长完毕，那么应该 动态天剪刀生长剩余时间
						if(time1 <= time0){
							time1 -= pastTime;
							// Both values are floored at 1 rather than 0, so ripening and
							// empty-water handling happen on Update's ticks, not here.
							time1 = time1 <= 1 ? 1 : time1;
							leftGrowTime = time1.ToString();
							time0 -= pastTime;
							time0 = time0 <= 1 ? 1 : time0;
							int water = (int)(time0 * perNeedWater);
							water = water < 1 ? 1 : water;
							leftWater = water.ToString();
						}
						else{
							// Here the water runs out first, so elapsed time is capped at time0.
							// With 400 growth left, water for 200 s and pastTime 500, growth falls
							// only to 200 and water ends at the floor of 1.
							pastTime = pastTime < time0 ? pastTime : time0;
							time1 -= pastTime;
							time1 = time1 <= 1 ? 1 : time1;
							leftGrowTime = time1.ToString();
							time0 -= pastTime;
							time0 = time0 <= 1 ? 1 : time0;
							int water = (int)(time0 * perNeedWater);
							water = water < 1 ? 1 : water;
							leftWater = water.ToString();
						}
					}
					else if(int.Parse(leftWater) == 0){
						// 时间显示
						if(!timeObj.activeSelf){
							// With no water the countdown is not started. The time row stays
							// visible while the grow-time readout is hidden and the label reads
							// 0%.
							timeObj.SetActive(true);
						}
						// 水分显示
						if(!waterObj.activeSelf){
							waterObj.SetActive(true);
						}
						// 生长时间显示
						if(growTimeObj.activeSelf){
							growTimeObj.SetActive(false);
						}
						label_Water.text = "0%";
					}
				}
				else if(!isNeedWater){
					// 时间显示
					if(!timeObj.activeSelf){
						timeObj.SetActive(true);
					}
					// 水分显示
					if(waterObj.activeSelf){
						waterObj.SetActive(false);
					}
					// 生长时间显示
					if(!growTimeObj.activeSelf){
						growTimeObj.SetActive(true);
					}
					// 开启倒计时
					isGrow = true;
					curTime_Grow = 0;
					// 是否浇水百分比
					percentInt = 100;
					// 作物剩余生长时间
					int time1 = int.Parse(leftGrowTime);
					time1 -= pastTime;
					time1 = time1 <= 1 ? 1 : time1;
					leftGrowTime = time1.ToString();
				}
			}
		}
	}
	// 获取时间差
	public void CheckoutLocalTime(int pastTime){
		// Applies pastTime seconds to a running pot with the same two cases and floors as the
		// catch-up in Init; a paused or ripe pot is left as it is. perNeedWater must already be
		// set, which SetWater and Init do wherever they start a watered countdown.
		if(isGrow){
			// 需要浇水
			if(isNeedWater){
				// 水可以浇多久
				int time0 = (int)(float.Parse(leftWater) / perNeedWater);
				// 作物剩余生长时间
				int time1 = int.Parse(leftGrowTime);
				// 如果 生长剩余时间 <= 水可以浇多久，那么作物应该会生长完毕，那么应该 动态天剪刀生长剩余时间
				if(time1 <= time0){
					time1 -= pastTime;
					time1 = time1 <= 1 ? 1 : time1;
					leftGrowTime = time1.ToString();
					time0 -= pastTime;
					time0 = time0 <= 1 ? 1 : time0;
					int water = (int)(time0 * perNeedWater);
					water = water < 1 ? 1 : water;
					leftWater = water.ToString();
				}
				else{
					pastTime = pastTime < time0 ? pastTime : time0;
					time1 -= pastTime;
					time1 = time1 <= 1 ? 1 : time1;
					leftGrowTime = time1.ToString();
					time0 -= pastTime;
					time0 = time0 <= 1 ? 1 : time0;
					int water = (int)(time0 * perNeedWater);
					water = water < 1 ? 1 : water;
					leftWater = water.ToString();
				}
			}
			else{
				// 作物剩余生长时间
				int time1 = int.Parse(leftGrowTime);
				time1 -= pastTime;
				time1 = time1 <= 1 ? 1 : time1;
				leftGrowTime = time1.ToString();
			}
		}
	}
	/*-------------------------------------- 公开功能 ---------------------------------------------*/
	// 开启花盆
	public void Open(){
		// Only switches isOpen and the GameObject's active state; the pot's contents stay as they
		// are.
		isOpen = true;
		if(!gameObject.activeSelf){
			gameObject.SetActive(true);
		}
	}
	// 关闭花盆
	public void Close(){
		isOpen = false;
		if(gameObject.activeSelf){
			gameObject.SetActive(false);
		}
	}
	/*-------------------------------------- 内部功能 ---------------------------------------------*/
	// 检测种子生长阶段，变化贴图(参数：生长百分比)
	private void CheckSeedImage(int percent){
		// 5%
		if(percent < 5){
			// Maps growth percent onto six bands with limits at 5, 10, 30, 60 and 80. For example,
			// 25 picks image30 and anything from 80 up picks image100.
			tempImage = image5;
		}
		// 10%
		else if(percent < 10){
			tempImage = image10;
		}
		// 30%
		else if(percent < 30){
			tempImage = image30;
		}
		// 60%
		else if(percent < 60){
			tempImage = image60;
		}
		// 80%
		else if(percent < 80){
			tempImage = image80;
		}
		// 100%
		else{
			tempImage = image100;
		}
		// The sprite is swapped and resized only when the band's image changes, so repeated calls
		// within one band leave it alone.
		if(!preTempImage.Equals(tempImage)){
			mSeedSprite.spriteName = tempImage;
			mSeedSprite.MakePixelPerfect();
		}
		preTempImage = tempImage;
	}
	// 延迟开启点击检测
	private bool isDelayCollect = false;
	/// <summary>
	/// Completes a harvest after an animation of the given length. Until then isDelayCollect blocks
	/// a second harvest from Click_Top. Afterwards the crop sprite is hidden, the seed's gets count
	/// of its WeedType goes to Managers.Self.SetWeed, and the slot returns to an empty, unripe pot
	/// so the next top tap offers seeds.
	/// </summary>
	private IEnumerator DelayCollect(float duration){
		isDelayCollect = true;
		yield return new WaitForSeconds(duration);
		// 作物图片如果没有关闭的，要关闭
		if(mSeedSprite.gameObject.activeSelf){
			mSeedSprite.gameObject.SetActive(false);
		}
		// 获取物品的配置
		data = Config.GetString(seedId);
		jdItem = JsonMapper.ToObject<JsonData>(data);
		// 获取可以获得的物品数量
		int tempCount = (int)jdItem["gets"];
		WeedType tempWeedType = (WeedType)(int)jdItem["type"];
		Managers.Self.SetWeed(tempWeedType, tempCount);
		// 种子ID重置
		seedId = "None";
		isDelayCollect = false;
		// 重置成长成熟状态
		isGrowFinish = false;
		leftWater = "0";

		// 获取经验值
		int tempExp = Managers.Self.GetItemExp(ExpType.Collect);
		Managers.Self.AddExp(tempExp);

		// 冒物品飘字、冒经验飘字
		Effect_Seed_Collect tempEffect_Seed_Collect = ObjectManagers.GetSingleEffect("Effect_Seed_Collect") as Effect_Seed_Collect;
		tempEffect_Seed_Collect.Init(this, effectParent, point0.localPosition);
		tempEffect_Seed_Collect.SetInfo("+"+tempExp, "+"+tempCount, "0", WJManagers.Self.GetWeedName(tempWeedType));
		tempEffect_Seed_Collect.Play(WJManagers.Self.duration_Effect_Seed_Collect);
	}
	// 点击上半部分
	private void Click_Top(){
		// 一、点击花盆模块 : 可收获时 : 作物在下放置容器
		if(isGrowFinish){
			// 开启防止多次点击
			if(!isDelayCollect){
				// 检测碰撞范围
				topCollider.center = shortPos_Collider;
				topCollider.size = shortSize_Collider;
				// 获取花盆配置信息
				data = Config.GetString(potId);
				jdItem = JsonMapper.ToObject<JsonData>(data);
				mPotType = (PotType)(int)jdItem["type"];
				// 收获动画
				Effect_Anim tempEffect_Anim = ObjectManagers.GetSingleEffect("Effect_Anim") as Effect_Anim;
				if(mPotType == PotType.Container){
					tempEffect_Anim.Init(this, effectParent, effect_Collect_Point.localPosition);
					tempEffect_Anim.Play(ClipName.Collect_Container);
					WJMusics.Self.Play(SoundId.sound_11);
				}
				else{
					tempEffect_Anim.Init(this, effectParent, effect_Collect_Pot_Point.localPosition);
					tempEffect_Anim.Play(ClipName.Collect_Pot);
					WJMusics.Self.Play(SoundId.sound_10);
				}
				// 当是容器类时，作物待移动至容器上的动画
				if(mPotType == PotType.Container){
					Effect_Anim_Collect tempEffect_Anim_Collect = ObjectManagers.GetSingleEffect("Effect_Anim_Collect") as Effect_Anim_Collect;
					tempEffect_Anim_Collect.Init(this, effectParent, effect_Container_Point.localPosition);
					// Container pots also play a clip named seedId plus _Collect; Enum.Parse
					// throws if ClipName has no such member. The crop sprite is hidden at once,
					// and the harvest waits for this clip instead of the pot clip.
					tempEffect_Anim_Collect.Play((ClipName)Enum.Parse(typeof(ClipName), seedId+"_Collect"));
					if(mSeedSprite.gameObject.activeSelf){
						mSeedSprite.gameObject.SetActive(false);
					}
					StartCoroutine(DelayCollect(tempEffect_Anim_Collect.Duration));
				}
				else{
					StartCoroutine(DelayCollect(tempEffect_Anim.Duration));
				}
			}
		}
		// 二、种子模块 : 种子选择面板
		else if(seedId.Equals("None")){
			// 当盆中有种子类，才允许放置植物(限定种子盆对应的种子类)
			if(Managers.Self.CheckoutIsHaveSeed(mPotType)){
				// Seed selection opens only if the player owns a seed for this pot type; otherwise
				// a shop menu opens in Seed mode. Each menu is created only while its field is
				// null, so repeated taps do not stack copies.
				if (M_Effect_Seed_Select == null){
					M_Effect_Seed_Select = ObjectManagers.GetSingleEffect("Effect_Seed_Select") as Effect_Seed_Select;
					M_Effect_Seed_Select.Init(this, effectParent, point1.localPosition);
					// 关闭其他菜单
					HideEffect(M_Effect_Seed_Select);
				}
			}
			// 没有种子，弹出产品购买
			else{
				// 购买界面
				if(M_Effect_Seed_Buy == null){
					M_Effect_Seed_Buy = ObjectManagers.GetSingleEffect("Effect_Seed_Buy") as Effect_Seed_Buy;
					M_Effect_Seed_Buy.Init(this, effectParent, point0.localPosition);
					M_Effect_Seed_Buy.SetInfo(ShopMode.Seed);
					// 关闭其他菜单
					HideEffect(M_Effect_Seed_Buy);
				}
			}
		}
		// 三、浇水模块 : 需要多少浇多少(浇水到100%时，解锁化肥模块)
		else if(percentInt == 100){
				// 当有肥料时，才允许施肥
				if(Managers.Self.CheckoutFertsIsEnough()){
					// Fertilizer is offered only at 100% water; without any fertilizer the shop
					// opens in Ferts mode.
					if (M_Effect_Ferts_Select == null){
						M_Effect_Ferts_Select = ObjectManagers.GetSingleEffect("Effect_Ferts_Select") as Effect_Ferts_Select;
						M_Effect_Ferts_Select.Init(this, effectParent, point1.localPosition);
						// 关闭其他菜单
						HideEffect(M_Effect_Ferts_Select);
					}
				}
				// 没有肥料，弹出产品购买
				else{
					// 购买界面
					if(M_Effect_Seed_Buy == null){
						M_Effect_Seed_Buy = ObjectManagers.GetSingleEffect("Effect_Seed_Buy") as Effect_Seed_Buy;
						M_Effect_Seed_Buy.Init(this, effectParent, point0.localPosition);
						M_Effect_Seed_Buy.SetInfo(ShopMode.Ferts);
						// 关闭其他菜单
						HideEffect(M_Effect_Seed_Buy);
					}
				}
		}
		// 四、水桶显示
		else{
			if(Managers.Self.CheckoutWaterIsEnough()){
				// selectWaterId is passed by ref. The id it holds after the call names the clip
				// played below and the task traced in SetWater.
				SetWater(Managers.Self.UseWater(ref selectWaterId));
				// Water is added on every tap, but a new animation starts only after the previous
				// one's duration has passed.
				if(!isPlayWaterAnim){
					Effect_Anim tempEffect_Anim = ObjectManagers.GetSingleEffect("Effect_Anim") as Effect_Anim;
					tempEffect_Anim.Init(this, effectParent, effect_Water_Point.localPosition);
					tempEffect_Anim.Play((ClipName)Enum.Parse(typeof(ClipName), selectWaterId));
					StartCoroutine(DelayOpenPlayWaterAnim(tempEffect_Anim.Duration));
				}
			}
			// 没有水，弹出产品购买
			else{
				if(M_Effect_Seed_Buy == null){
					M_Effect_Seed_Buy = ObjectManagers.GetSingleEffect("Effect_Seed_Buy") as Effect_Seed_Buy;
					M_Effect_Seed_Buy.Init(this, effectParent, point0.localPosition);
					M_Effect_Seed_Buy.SetInfo(ShopMode.Watering);
					// 关闭其他菜单
					HideEffect(M_Effect_Seed_Buy);
				}
			}
		}
	}
	// 延迟开启浇水动画
	private IEnumerator DelayOpenPlayWaterAnim(float duration){
		// isPlayWaterAnim stays set for the clip's duration, so taps during it add water without a
		// new animation.
		isPlayWaterAnim = true;
		yield return new WaitForSeconds(duration);
		isPlayWaterAnim = false;
	}
	/// <summary>
	/// 下半部分的点击
	/// </summary>
	private void Click_Bottom(){
		// 一、点击花盆模块 : 没有买花的话，去商店买花
		if(potId.Equals("None")){
			// 去买花
			if(M_Effect_Seed_Buy == null){
				// Bottom taps open the pot shop for an empty slot, or the remove menu for a slot
				// with a pot; either way the other menus are closed.
				M_Effect_Seed_Buy = ObjectManagers.GetSingleEffect("Effect_Seed_Buy") as Effect_Seed_Buy;
				M_Effect_Seed_Buy.Init(this, effectParent, point0.localPosition);
				M_Effect_Seed_Buy.SetInfo(ShopMode.Pot);
				// 关闭其他菜单
				HideEffect(M_Effect_Seed_Buy);
			}
		}
		// 二、花盆编辑
		else{
			if(M_Effect_Remove == null){
				M_Effect_Remove = ObjectManagers.GetSingleEffect("Effect_Remove") as Effect_Remove;
				M_Effect_Remove.Init(this, effectParent, point0.localPosition);
				// 关闭其他菜单
				HideEffect(M_Effect_Remove);
			}
		}
	}
	/*-------------------------------------- 链接Pot功能 ---------------------------------------------*/
	// -- 设置花盆
	public void SetPot(string potId){
		// Installs a pot from its config: water need, type and isNeedWater all come from it. The
		// crop sprite is hidden and placed at the height for that type. seedId and the timers are
		// not changed here.
		this.potId = potId;
		// 获取物品的配置
		data = Config.GetString(potId);
		jdItem = JsonMapper.ToObject<JsonData>(data);
		needWater = jdItem["water"].ToString();
		mPotType = (PotType)(int)jdItem["type"];
		isNeedWater = (int)jdItem["isWater"] == 0 ? true : false;
		// 花盆
		if(!mPotSprite.gameObject.activeSelf){
			mPotSprite.gameObject.SetActive(true);
		}
		mPotSprite.spriteName = potId;
		mPotSprite.MakePixelPerfect();
		topCollider.enabled = true;
		// 种子贴图,空花盆的话，种子不显示
		if(mSeedSprite.gameObject.activeSelf){
			mSeedSprite.gameObject.SetActive(false);
		}
		// 设置底座哪个灰色的
		mSprite_Bottom.spriteName = "Bottom_" + mPotType.ToString();
		mSprite_Bottom.MakePixelPerfect();
		// 作物高度
		if(mPotType == PotType.Container){
			mSeedSprite.transform.localPosition = new Vector3(mSeedSprite.transform.localPosition.x, seedPos1, mSeedSprite.transform.localPosition.z);
		}
		else{
			mSeedSprite.transform.localPosition = new Vector3(mSeedSprite.transform.localPosition.x, seedPos0, mSeedSprite.transform.localPosition.z);
		}
	}
	// -- 播放种子放置动画
	public void SetSeed(string seedId){
		// Plants a seed and loads its full grow time. Pots that need no water start counting down
		// at once; watered pots stay at 0% until SetWater starts the countdown. It depends on
		// isNeedWater set earlier by SetPot or Init.
		this.seedId = seedId;
		// 获取种子的配置
		data = Config.GetString(seedId);
		jdItem = JsonMapper.ToObject<JsonData>(data);
		maxGrowTime		= jdItem["time"].ToString();
		leftGrowTime 	= maxGrowTime;
		image5		= ((string)jdItem["image5"]).Trim();
		image10		= ((string)jdItem["image10"]).Trim();
		image30		= ((string)jdItem["image30"]).Trim();
		image60		= ((string)jdItem["image60"]).Trim();
		image80		= ((string)jdItem["image80"]).Trim();
		image100	= ((string)jdItem["image100"]).Trim();
		/*----------------------------- 计算上半部分情况 Start --------------------------------*/
		// 倒计时时间
		if(!timeObj.activeSelf){
			timeObj.SetActive(true);
		}
		// 当需要浇水时，需要等浇水到100%时，才开始倒计时
		if(isNeedWater){
			// 百分比0
			label_Water.text = "0%";
			mFillSprite.fillAmount = 0;
			// 需要水
			if(!waterObj.activeSelf){
				waterObj.SetActive(true);
			}
			// 禁止
			if(growTimeObj.activeSelf){
				growTimeObj.SetActive(false);
			}
		}
		// 当不需要浇水时，开启倒计时
		else{
			// 开启倒计时
			isGrow = true;
			curTime_Grow = 0;
			// 是否浇水百分比
			percentInt = 100;
			// 不需要水
			if(waterObj.activeSelf){
				waterObj.SetActive(false);
			}
			// 生长时间
			if(!growTimeObj.activeSelf){
				growTimeObj.SetActive(true);
			}
		}
		/*----------------------------- 计算上半部分情况 End --------------------------------*/
		// 种子贴图
		if(!mSeedSprite.gameObject.activeSelf){
			// The crop appears at its first stage, since leftGrowTime equals maxGrowTime and the
			// stage argument below works out to 0.
			mSeedSprite.gameObject.SetActive(true);
		}
		// 检测种子生长阶段
		CheckSeedImage((int)((float.Parse(maxGrowTime) - float.Parse(leftGrowTime)) / float.Parse(maxGrowTime)));
		// 碰撞面积
		topCollider.center = longPos_Collider;
		topCollider.size = longSize_Collider;
		// 放置种子动画
		Effect_Anim tempEffect_Anim = ObjectManagers.GetSingleEffect("Effect_Anim") as Effect_Anim;
		tempEffect_Anim.Init(this, effectParent, effect_Seed_Point.localPosition);
		// The clip is looked up by the seed id itself, so every seed id needs a ClipName member of
		// that name; the same holds for fertilizer and water ids.
		tempEffect_Anim.Play((ClipName)Enum.Parse(typeof(ClipName), seedId));
		// 任务执行
		Managers.Self.TaskTrace(TastType.Plant, seedId);
		// 音效
		WJMusics.Self.Play(SoundId.sound_26);
	}
	// -- 设置肥料
	public void SetFert(string fertId){
		// Divides the remaining grow time by the fertilizer's factor, clamped to 0.1 through 100,
		// and keeps maxGrowTime, so the stage jumps ahead. Example: 300 s left of 600 with factor
		// 2 leaves 150, moving growth from 50% to 75%. A factor below 1 makes the wait longer.
		this.fertId = fertId;
		// 重置花盆成熟时间
		data = Config.GetString(fertId);
		jdItem = JsonMapper.ToObject<JsonData>(data);
		float factor = float.Parse(jdItem["factor"].ToString());
		factor = Mathf.Clamp(factor, 0.1f, 100f);
		leftGrowTime = ((int)(float.Parse(leftGrowTime) / factor)).ToString();
		// 施肥动画
		Effect_Anim tempEffect_Anim = ObjectManagers.GetSingleEffect("Effect_Anim") as Effect_Anim;
		tempEffect_Anim.Init(this, effectParent, effect_Ferts_Point.localPosition);	// 效果点
		tempEffect_Anim.Play((ClipName)Enum.Parse(typeof(ClipName), fertId));		// 播放
		// 任务执行
		Managers.Self.TaskTrace(TastType.Plant, fertId);
		// 音效
		WJMusics.Self.Play(SoundId.sound_21);
	}
	// -- 浇水功能(传入水量)
	private void SetWater(int water){
		// Adds the poured amount, capped at maxWater. With maxWater 100, 60 plus 25 gives 85,
		// shown as 80% because the bar is cut to tenths; 80 plus 30 is capped at 100 and shows
		// 100%, which unlocks fertilizer. Any pour restarts a paused countdown and recomputes
		// perNeedWater.
		tempWater = float.Parse(leftWater) + water;
		isWaterOut = false;
		// 水大于最大存储容量
		if((int)tempWater >= maxWater){
			isWaterOut = true;
			tempWater = maxWater;
		}
		// 可以倒计时
		leftWater = tempWater.ToString();
		// 没开启过，可以开启
		if(!isGrow){
			isGrow = true;
			curTime_Grow = 0;
			// 生长知时间
			if(!growTimeObj.activeSelf){
				growTimeObj.SetActive(true);
			}
		}
		// 每秒浇水的量
		perNeedWater = float.Parse(needWater) / float.Parse(maxGrowTime);
		// 如果水量可以全部浇完，显示最大量
		if(isWaterOut){
			percentInt = 100;
			tempPercent = 1;
		}
		// 需要分段浇水
		else{
			tempPercent = tempWater / maxWater;
			tempPercent = (int)(tempPercent * 10) / 10f;
		}
		mFillSprite.fillAmount = tempPercent;
		percentInt = (int)(tempPercent * 100);
		label_Water.text = percentInt + "%";
		// 倒计时显示
		tempTime = int.Parse(leftGrowTime);
		label_Time.text = WJManagers.Self.GetTimeStr(tempTime);
		// 任务执行
		Managers.Self.TaskTrace(TastType.Plant, selectWaterId);
		// 音效
		WJMusics.Self.Play(SoundId.sound_0);
	}
	/// <summary>
	/// Recycles and clears every open menu except ignoreEffect, which is compared by reference.
	/// </summary>
	private void HideEffect(Effect ignoreEffect){
		//-- 移除效果显示
		if(M_Effect_Remove != null && M_Effect_Remove != ignoreEffect){
			M_Effect_Remove.Recycle();M_Effect_Remove = null;
		}
		//-- 花盆选择
		if(M_Effect_Seed_Buy != null && M_Effect_Seed_Buy != ignoreEffect){
			M_Effect_Seed_Buy.Recycle();M_Effect_Seed_Buy = null;
		}
		//-- 种子选择显示
		if(M_Effect_Seed_Select != null && M_Effect_Seed_Select != ignoreEffect){
			M_Effect_Seed_Select.Recycle();M_Effect_Seed_Select = null;
		}
		//-- 肥料选择显示
		if(M_Effect_Ferts_Select != null && M_Effect_Ferts_Select != ignoreEffect){
			M_Effect_Ferts_Select.Recycle();M_Effect_Ferts_Select = null;
		}
	}
	/// <summary>
	/// Recycles and clears all four menus with no exception.
	/// </summary>
	public void HideAllEffect(){
		//-- 移除效果显示
		if(M_Effect_Remove != null){
			M_Effect_Remove.Recycle();M_Effect_Remove = null;
		}
		//-- 花盆选择
		if(M_Effect_Seed_Buy != null){
			M_Effect_Seed_Buy.Recycle();M_Effect_Seed_Buy = null;
		}
		//-- 种子选择显示
		if(M_Effect_Seed_Select != null){
			M_Effect_Seed_Select.Recycle();M_Effect_Seed_Select = null;
		}
		//-- 肥料选择显示
		if(M_Effect_Ferts_Select != null){
			M_Effect_Ferts_Select.Recycle();M_Effect_Ferts_Select = null;
		}
	}
	// 保存本地
	public void SaveData(){
		// Writes the keys Init reads, under the slot id. leftWater may hold a fraction after
		// draining, so it is rounded with the f0 format before being written as an integer, which
		// Init's int.Parse on reload needs. The key f is 1 for a ripe crop.
		tempStringBuilder = new StringBuilder();
		jw = new JsonWriter(tempStringBuilder);
		jw.WriteObjectStart();
		jw.WritePropertyName("pId");
		jw.Write(potId);
		jw.WritePropertyName("sId");
		jw.Write(seedId);
		jw.WritePropertyName("fId");
		jw.Write(fertId);
		jw.WritePropertyName("leftWater");
		jw.Write(int.Parse(float.Parse(leftWater).ToString("f0")));
		jw.WritePropertyName("leftGrowTime");
		jw.Write(int.Parse(leftGrowTime));
		jw.WritePropertyName("f");
		jw.Write(isGrowFinish ? 1 : 0);
		jw.WriteObjectEnd();
		// 本地存储上
		tempStr = tempStringBuilder.ToString();
		WJData.SetString(id, tempStr);
	}
	// 花盆移除
	public void RemovePot(){
		// Returns the slot to no pot and no seed. Timers stop, ripe and water state clear, the
		// pot, crop and time sprites hide, and the top collider is disabled until a pot is set
		// again.
		M_Effect_Remove = null;
		// 时间数值归0
		isGrow = false;
		curTime_Grow = 0;
		isGrowFinish = false;
		// 显示 - 重置
		potId = "None";
		seedId = "None";
		needWater = "0";
		percentInt = 0;
		// 显示 - Texture
		Reset();
		if(timeObj.activeSelf){
			timeObj.SetActive(false);
		}
		if(mPotSprite.gameObject.activeSelf){
			mPotSprite.gameObject.SetActive(false);
		}
		if(mSeedSprite.gameObject.activeSelf){
			mSeedSprite.gameObject.SetActive(false);
		}
		topCollider.enabled = false;
	}
	/// <summary>
	/// Logs this slot's ids, water and time fields to the Unity console.
	/// </summary>
	public void Output(){
		Debug.Log("------------------------------ < "+id+" > ------------------------------");
		Debug.Log("potId : "+potId);
		Debug.Log("seedId : "+seedId);
		Debug.Log("fertId : "+fertId);
		Debug.Log("leftWater : "+leftWater);
		Debug.Log("needWater : "+needWater);
		Debug.Log("leftGrowTime : "+leftGrowTime);
		Debug.Log("maxGrowTime : "+maxGrowTime);
		Debug.Log("------------------------------ < End > ------------------------------");
	}
	/// <summary>
	/// Clears the fertilizer id and every timer and water value, leaving the pot and seed ids as
	/// they are; it runs when a crop ripens and when a pot is removed.
	/// </summary>
	private void Reset(){
		fertId = "None";
		leftWater = "0";
		leftGrowTime = "0";
		maxGrowTime = "0";
	}
}
