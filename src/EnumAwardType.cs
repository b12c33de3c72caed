/// <summary>
/// Award direction labels c2s and s2c, valued zero and one.
/// </summary>
public enum EnumAwardType
{
	c2s = 0,
	s2c = 1
}
