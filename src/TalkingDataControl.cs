/// <summary>
/// The game's analytics events: levels begun, completed and failed, and the hero played.
/// </summary>
public static class TalkingDataControl {

	public static void onBegin(string level)
	{
		TDGAMission.OnBegin(level);
	}

	public static void onCompleted(string level)
	{
		TDGAMission.OnCompleted(level);
	}

	public static void onFailed(string level, string cause)
	{
		TDGAMission.OnFailed(level, cause);
	}

	public static void OnPlayerUse(int heroID)
	{
		TDGAItem.OnUse("hero" + heroID, 1);
	}
}
