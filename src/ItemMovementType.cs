/// <summary>
/// Two item movement kinds, VerticalGrow and Bounce, valued 0 and 1.
/// </summary>
public enum ItemMovementType
{
	VerticalGrow,
	Bounce,
}
