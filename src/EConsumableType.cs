/// <summary>
/// The level items; the value is the index into GameData.itemNum.
/// </summary>
public enum EConsumableType
{
	Invincible,
	SuperShield,
}
