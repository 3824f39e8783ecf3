/// <summary>
/// The hero's state-machine states (keys of UnitFSM's state table).
/// </summary>
public enum U_STATE
{
	IDLE,
	RUN,
	JUMP,
	ATTACK,
	JUMP_ATTACK,
	CLIMB,
	DIAOHUAN,
	DIE,
	HITED,
	HUAPO,
	PUSH,
	RAISE,
	RUCHANG,
	TENGWAN,
	WIN,
}
