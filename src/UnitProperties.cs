/// <summary>
/// Builds one hero's combat stats from saved data: level and ownership come from GameBean.heroBean
/// at the hero index, and indexes 0 to 4 each read max HP and attack from their own per-level table
/// at row Lv; any other index leaves both at 0.
/// </summary>
public class UnitProperties
{

	private int hp;

	public UnitProperties( int pigIndex )
	{
		HeroBean data = GameBean.heroBean[ pigIndex ];

		Lv = data.lv;
		Purchased = data.yongyou;
		switch( pigIndex )
		{
			case 0:
				ZhuzhuxiaDataData zhuData = PigData.instance.charDataZhuzhu.dataArray[ Lv ];
				MaxHP = zhuData.Hp;
				ATK   = zhuData.Att;
				break;
			case 1:
				FeifeiDataData feiData = PigData.instance.charDataFeifei.dataArray[ Lv ];
				MaxHP = feiData.Hp;
				ATK   = feiData.Att;
				break;
			case 2:
				BobiDataData bobiData = PigData.instance.charDataBobi.dataArray[ Lv ];
				MaxHP = bobiData.Hp;
				ATK   = bobiData.Att;
				break;
			case 3:
				DaidaiDataData daidaiData = PigData.instance.charDataDaidai.dataArray[ Lv ];
				MaxHP = daidaiData.Hp;
				ATK   = daidaiData.Att;
				break;
			case 4:
				ChaorenQiangDataData chaorenqiangData = PigData.instance.charDataChaoren.dataArray[ Lv ];
				MaxHP = chaorenqiangData.Hp;
				ATK   = chaorenqiangData.Att;
				break;
		}

		HP = MaxHP;
	}

	public int MaxHP { get; set; }

	public int HP
	{
		get { return hp; }
		set
		{
			hp = value;
			// Every assignment, including the initial one from MaxHP, is pushed to the on-screen
			// health display.
			gameUiScript.Instance.setHeroHp( hp );
		}
	}

	public int ATK { get; set; }

	public int DEF { get; set; }

	public int Lv { get; set; }

	public int Purchased { get; set; }
}
