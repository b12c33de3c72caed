/// <summary>
/// Page icon alignment: disabled, top, or bottom.
/// </summary>
public enum PAGE_ICON_ALIGN
{
	DISABLE = 0,
	TOP = 1,
	BOTTOM = 2
}
