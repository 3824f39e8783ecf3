using UnityEngine;
using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;
using LitJson;
using mygame;

/// <summary>
/// The game's server client. Each call is a coroutine that fills GameData as its callers read
/// it. The server's address comes from the "Settings" resource.
/// </summary>
public class MyHttp {

	private static MyHttp _instance;
	public static MyHttp Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new MyHttp();
			}
			return _instance;
		}
	}
	public static string baseUrl = JsonMapper.ToObject(MyTools.loadTxt("Settings"))["server"].ToString();
	private static readonly HttpClient client = new HttpClient();
	private const int timeout = 3000;

	static MyHttp()
	{
		// Mail dates are whole milliseconds, which the reader takes as long.
		JsonMapper.RegisterImporter<long, double>(v => v);
		JsonMapper.RegisterImporter<int, double>(v => v);
	}

	private IEnumerator get(string path, System.Action<JsonData> done)
	{
		Task<string> task = client.GetStringAsync(baseUrl + path);
		yield return null;
		// The answer comes in the frame after the request, whatever the frame rate; a server
		// that does not answer within the timeout ends in the failure branch.
		try { task.Wait(timeout); } catch (System.AggregateException) { }
		if (task.Status != TaskStatus.RanToCompletion)
		{
			Debug.Log("MyHttp " + path + " failed");
			yield break;
		}
		done(JsonMapper.ToObject(task.Result));
	}

	private static string uid()
	{
		return "uid=" + System.Uri.EscapeDataString(MyData.myUid);
	}

	/// <summary>
	/// The switches (GameData.kaiguan_*) and the server's date. A new day renews the daily
	/// counts: the sign-in claim, stamina purchases, the daily tasks and their activity points.
	/// </summary>
	public IEnumerator GetCS()
	{
		yield return get("cs?" + uid(), data => {
			foreach (string key in data.Keys)
			{
				System.Reflection.FieldInfo f = typeof(GameData).GetField(key);
				if (f != null && f.FieldType == typeof(int))
				{
					f.SetValue(null, (int)data[key]);
				}
			}
			string time = data["severTime"].ToString();
			GameData.isNewDay = time != GameData.severTime;
			GameData.severTime = time;
			if (GameData.isNewDay)
			{
				GameData.jinriqiandao = 0;
				if (qiandao.Instance != null)
				{
					qiandao.Instance.Start();
				}
				GameData.buyTiliCishu = 0;
				GameData.huoyuedu = 0;
				GameData.huoyueLingqu = new int[GameData.huoyueLingqu.Length];
				GameBean.newRenwu();
				for (int i = 0; i < 8; i++)
				{
					GameBean.renwuBean[i].xianshi = 1;
				}
			}
			SaveData.save();
		});
	}

	/// <summary>
	/// The mailbox; a mail whose id is in GameData.oldMailIDs is already claimed.
	/// </summary>
	public IEnumerator GetMailList()
	{
		yield return get("mails?" + uid(), data => {
			GameData.mails.Clear();
			string[] old = GameData.oldMailIDs.Split(',');
			for (int i = 0; i < data.Count; i++)
			{
				MailData mail = JsonMapper.ToObject<MailData>(data[i].ToJson());
				mail.lingqu = System.Array.IndexOf(old, mail.id + "") >= 0;
				GameData.mails.Add(mail);
			}
		});
	}

	public IEnumerator GetNotice()
	{
		yield return get("notice?" + uid(), data => {
			GameData.noitce.Clear();
			for (int i = 0; i < data.Count; i++)
			{
				GameData.noitce.Add(data[i].ToString());
			}
		});
	}

	/// <summary>
	/// The lobby's ad picture, when the server names one.
	/// </summary>
	public IEnumerator getGuangGaoWWWFrome()
	{
		yield return get("ad?" + uid(), data => {
			string image = data["image"].ToString();
			if (AdManager.Instance != null && image != string.Empty)
			{
				AdManager.Instance.image = new Sprite(image);
			}
		});
	}

	/// <summary>
	/// Redeems a code: the server answers its reward (type as in the task rewards, and amount)
	/// or why it is refused.
	/// </summary>
	public IEnumerator GetCdkKey(string code)
	{
		yield return get("cdk?" + uid() + "&code=" + System.Uri.EscapeDataString(code), data => {
			if (!(bool)data["ok"])
			{
				MyTips.Instance.openTips(data["msg"].ToString());
				return;
			}
			int num = (int)data["num"];
			switch ((int)data["type"])
			{
			case 0:
				Gold.Instance.setGold(num);
				MyTips.Instance.openTips("金币+" + num);
				break;
			case 1:
				Diamond.Instance.setDiamond(num);
				MyTips.Instance.openTips("钻石+" + num);
				break;
			case 3:
				GameData.itemNum[1] += num;
				MyTips.Instance.openTips("超级护盾+" + num);
				break;
			case 4:
				GameData.itemNum[0] += num;
				MyTips.Instance.openTips("生命守护+" + num);
				break;
			}
			SaveData.save();
		});
	}
}
