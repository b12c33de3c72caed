// Colour of a bubble (Data.Bubble.c). The editor uses the upper-case names, play the others.
// A two-digit c is a fusion pair of two of these; RANDOM is replaced by a colour of the level.
public enum BubbleColor
{
	Red = 0,
	Green = 1,
	Blue = 2,
	Yellow = 3,
	Purple = 4,
	Orange = 5,
	RANDOM = 99,

	RED = Red, GREEN = Green, BLUE = Blue, YELLOW = Yellow, PURPLE = Purple, ORANGE = Orange
}
