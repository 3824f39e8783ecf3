/// <summary>
/// Two camera states, Follow and Stay, valued 0 and 1.
/// </summary>
public enum CAMERA_STATE
{
	Follow,
	Stay,
}
