/*
 * Connects the game to an Android host activity for player identity, analytics start-up and in-app
 * payments. At Start the player id string is either built from MyData (off Android, or when
 * GameTest is set) or requested from the activity, and both paths end in setUid. setUid fills
 * MyData, starts the HTTP coroutines and, on Android, TalkingData and a delayed SDK init.
 * onBilling either grants the purchase at once or sends it to one of four billing routes, whose
 * answer comes back through OnBillingPublic into successCallBack. The static methods use
 * _Instance, so Start must have run first.
 */
using UnityEngine;
using System.Collections;
using mygame;
using LitJson;

public class SdkControl : MonoBehaviour {
	/// <summary>
	/// Assigned in Start. A purchase made before then has no instance to call back into.
	/// </summary>
	public static SdkControl _Instance;

	public static bool enableSDK = true;//true:sdk正常调用逻辑
	public static bool GameTest=false;//true:sdk计费点调用问题
	public static bool useSdkExit=true;//true:sdk连续点击退出游戏
	public static bool isUseYD_xinShouLiBao=false;//true:使用移动新首礼包
	public static bool isMapTuiJian=false;//true;use移动关卡推荐
	public static bool isPingShen=false;//使用审核模式
	/// <summary>
	/// payName and payPrice are parallel arrays indexed by billing point, 17 entries each, so valid
	/// indices run 0 to 16. Index 13, for example, is priced 0.1.
	/// </summary>
	private static string[] payName={"5元金币","10元金币","20元金币","29元金币","5元钻石","10元钻石","20元钻石","29元钻石","20元猪2","10元猪3","20元猪4","20元猪5","20元全部领取","0.1元新手礼包","20元道具礼包","15元一键满级","20元猪3"};
	private static double[] payPrice={5,10,20,29,5,10,20,29,20,10,20,20,20,0.1,20,15,20};

	private static int sendIndex=-1;
	/// <summary>
	/// Empty until the first SDK billing on Android. successCallBack reports success only when it
	/// has a value.
	/// </summary>
	private static string orderID;
	[HideInInspector]
	public bool isShowMoreGame = false;
	// Use this for initialization
	public void Start () {
		_Instance=this;
		getUserInfo();
		Debug.Log("SdkControl--->Start name=="+name);
	}
	/// <summary>
	/// Off Android, the uid string is assembled in the same five-field format that setUid parses,
	/// so setUid runs at once. On Android, without GameTest, the answer arrives later through
	/// getUid.
	/// </summary>
	void getUserInfo(){
		if (Application.platform != RuntimePlatform.Android) {
			PhoneData.initCeShi();
		}
		if(GameTest){
			setUid(MyData.myUid+"~"+MyData.gameVer+"~"+MyData.gameCid+"~"+MyData.gameUid+"~"+MyData.merchant);
		}else if(Application.platform != RuntimePlatform.Android){
			setUid(MyData.myUid+"~"+MyData.gameVer+"~"+MyData.gameCid+"~"+MyData.gameUid+"~"+MyData.merchant);
		}else{
			getUid();
		}
	}
	IEnumerator initAllSDK(){
		// The one-second delay comes before InitSDK is called on the activity's UI thread.
		yield return new WaitForSeconds(1f);
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("runOnUiThread", new AndroidJavaRunnable(()=>{
			jo.Call("InitSDK");
		}));
		
	}
	public void sdkExit(){
		PublicSDKAndroid.Instance.ExitWithUI();
	}
	void OnDestroy(){
		TalkingDataGA.OnEnd();
		Debug.Log("TalkingDataGA onDestroy");
	}
	/** 获取userID回调信息 格式--->
		 设备唯一码~版本号~CPid~游戏ID~商户ID
	**/
	public void setUid(string uid){
		// Needs at least five '~' fields; fewer throw here before any coroutine starts. For "a
		// ~1~c~g~m", myUid becomes "a" after the Trim, and any extra fields are ignored.
		string[] strs = uid.Split('~');
		MyData.myUid = strs [0].Trim ();
		MyData.gameVer = strs [1].Trim ();
		MyData.gameCid = strs [2].Trim ();
		MyData.gameUid = strs [3].Trim ();
		MyData.merchant = strs [4].Trim ();
		//统计
		StartCoroutine(MyHttp.Instance.GetCS());
		StartCoroutine(MyHttp.Instance.GetMailList());
		StartCoroutine(MyHttp.Instance.GetNotice());
		if(Application.platform == RuntimePlatform.Android){
			TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID",MyData.gameCid);
			TDGAAccount account = TDGAAccount.SetAccount(MyData.myUid);
		}
		
		Debug.Log("正常获取到 setUid==="+uid);
		if(Application.platform==RuntimePlatform.Android){
			StartCoroutine (initAllSDK());
		}
		StartCoroutine(MyHttp.Instance.getGuangGaoWWWFrome());
	}
	//getUserID
	public void getUid(){
		// Passes this object's name and "setUid" so the activity can return the id string to
		// setUid.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("runOnUiThread", new AndroidJavaRunnable(()=>{
			jo.Call ("getUID",name,"setUid");
		}));
	}

	public static void onBilling(int index){
		sendIndex=index;
		Debug.Log("计费点ID="+index);

		// Off Android, and below when enableSDK is false, the goods are granted without any
		// payment step.
		if(Application.platform != RuntimePlatform.Android){
			_Instance.successCallBack(sendIndex);
			return ;
		}

		if(!enableSDK){//本地做禁用计费
			_Instance.successCallBack(sendIndex);
			return;
		}
		// The order id is the device id followed by the current tick count.
		orderID=TalkingDataGA.GetDeviceId()+System.DateTime.Now.Ticks;
		// An index outside 0 to 16 throws here, before any channel is called.
		TDGAVirtualCurrency.OnChargeRequest(orderID, payName[index], payPrice[index], "CH", 100, "PT");
		// The first switch set to 1 wins, checked in the order 13, 14, 15, 16. If none is set, the
		// YD route is used.
		if(GameData.kaiguan_SDK_other_13==1){
			PublicSDKAndroid.Instance.doBilling(index,"OnBillingPublic");
		}else if(GameData.kaiguan_SDK_YD_14==1){
			PublicSDKAndroid.Instance.doBilling_YD(index,"OnBillingPublic");
		}else if(GameData.kaiguan_SDK_DX_15==1){
			PublicSDKAndroid.Instance.doBilling_DX(index,"OnBillingPublic");
		}else if(GameData.kaiguan_SDK_LT_16==1){
			PublicSDKAndroid.Instance.doBilling_LT(index,"OnBillingPublic");
		}else{
			PublicSDKAndroid.Instance.doBilling_YD(index,"OnBillingPublic");
		}

	}
	void OnBillingPublic(string result){
		Debug.Log("OnBillingPublic="+result);
		// The result must be an integer string, or int.Parse throws.
		successCallBack(int.Parse(result));
	}

	/** 计费回调信息 格式--->计费ID 如：0
	**/
	public void successCallBack(int results){

		Debug.Log("  results="+results);
		if(Application.platform == RuntimePlatform.Android && !string.IsNullOrEmpty (orderID)) {
			TDGAVirtualCurrency.OnChargeSuccess(orderID);
		}
		// Indices 0 to 3 grant gold tiers and 4 to 7 grant diamond tiers. Other indices go to
		// packs or screens, and an index with no case grants nothing.
		switch(results){
		case 0://5元金币
			Shop.Instance.buyGoldOK(0);
			break;
		case 1://10元金币
			Shop.Instance.buyGoldOK(1);
			break;
		case 2://20元金币
			Shop.Instance.buyGoldOK(2);
			break;
		case 3://29元金币 
			Shop.Instance.buyGoldOK(3);
			break;
		case 4://5元钻石
			Shop.Instance.buyDiamondOK(0);
			break;
		case 5://10元钻石
			Shop.Instance.buyDiamondOK(1);
			break;
		case 6://20元钻石
			Shop.Instance.buyDiamondOK(2);
			break;
		case 7://29元钻石
			Shop.Instance.buyDiamondOK(3);
			break;
		case 8://20元 猪2
			Libao.Instance.buyLibaoOK(2);
			break;
		case 9://10元 猪3
			Libao.Instance.buyLibaoOK(4);
			break;
		case 16://20元 猪3
			Libao.Instance.buyLibaoOK(3);
			break;
		case 11:
			Libao.Instance.buyLibaoOK(5);
			break;
		case 12:
			Libao.Instance.buyLibaoOK(6);
			break;
		case 13:
			Libao.Instance.buyLibaoOK(7);
			break;
		case 14://20元全部领取
			// When the start HUD exists, the sign-in panel handles it; otherwise the lottery
			// script does.
			if(StartHUDControl.Instance!=null){
				qiandao.Instance.quanbulingquOK();
			}else{
				choujiangScript.Instance.buyAllOK();
			}
			break;
		case 15://15元一键满级
			heroxiangqing.Instance.buyYijianmanjiOK();
			break;
		}
		// The save runs after every call, even one with an unmatched index.
		SaveData.save();
		Debug.Log("支付成功======");
	}
	/** 计费失败返回信息 格式--->错误描述
	**/
	public void failCallBack(string results){
		MyTips.Instance.openTips("支付失败");
		// Because of short-circuiting, results is parsed only when GameHUDControl exists. A code
		// of 3 while the gold panel is open still grants that panel's goldNum.
		if(GameHUDControl.Instance!=null && int.Parse(results)==3 && qiangjinbiScript.Instance.open){
			qiangjinbiScript.Instance.closeGold();
			Gold.Instance.setGold(qiangjinbiScript.Instance.goldNum);
			MyTips.Instance.openTips("金币+"+qiangjinbiScript.Instance.goldNum);
		}
	}
	/// <summary>
	/// Behaves exactly like failCallBack.
	/// </summary>
	public void cancelCallBack(string results){
		MyTips.Instance.openTips("支付失败");
		if(GameHUDControl.Instance!=null && int.Parse(results)==3 && qiangjinbiScript.Instance.open){
			qiangjinbiScript.Instance.closeGold();
			Gold.Instance.setGold(qiangjinbiScript.Instance.goldNum);
			MyTips.Instance.openTips("金币+"+qiangjinbiScript.Instance.goldNum);
		}
	}

	public void sendMoreGame(){
		// Only sets the flag and opens nothing itself.
		isShowMoreGame = true;

	}

	public void linkMoreGame(){
		// Asks the activity to run moreGame on its UI thread.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("runOnUiThread", new AndroidJavaRunnable(()=>{
			jo.Call("moreGame");
		}));
	}
}
