namespace mygame
{
	/// <summary>
	/// The player's identity from the phone: uid, game version, channel id, game id, merchant.
	/// </summary>
	public class MyData
	{
		public static string myUid = "";
		public static string gameVer = "";
		public static string gameCid = "";
		public static string gameUid = "";
		public static string merchant = "";
	}

	public class PhoneData
	{
		/// <summary>
		/// Off the phone: a test identity.
		/// </summary>
		public static void initCeShi()
		{
			MyData.myUid = "ceshi";
			MyData.gameVer = GameData.oldVer;
			MyData.gameCid = "0";
			MyData.gameUid = "0";
			MyData.merchant = "0";
		}
	}
}
