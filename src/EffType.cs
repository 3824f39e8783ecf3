/// <summary>
/// The effects Eff_poolManager spawns, by prefab name.
/// </summary>
public enum EffType
{
	eff_TieLongGuaiAttack,
	eff_TieLongGuaiDie,
	eff_PaoDanBaoZha,
	eff_ZhuiZongMiaoZhun,
	eff_ShiXiangGuiSiWang,
}
