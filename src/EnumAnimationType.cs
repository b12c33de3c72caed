/// <summary>
/// Animation kinds: none, scale, or scale growing from small.
/// </summary>
public enum EnumAnimationType
{
	None = 0,
	Scale = 1,
	ScaleFromSmallToBig = 2
}
