/*
 * Line placement relative to a path: centered, inner, or outer.
 */
namespace SeltaVex
{
	public enum LineOffset
	{
		Centered = 0,
		Inner = 1,
		Outer = 2
	}
}
