// Bubble types of the seasonal events (cookie bombs, pumpkins). No level of the shipped data
// holds them; their values lie beside BubbleType's so that switches over both stay distinct.
public static class CookieBubbleData
{
	public const int COOKIE_BOMB_TYPE = 3000;
	public const int COOKIE_BOMB1_TYPE = 3001;
	public const int COOKIE_BOMB2_TYPE = 3002;
	public const int COOKIE_BOMB3_TYPE = 3003;
}

public static class PumkinBubbleData
{
	public const int PUMKIN_COVER_TYPE = 3100;
	public const int PUMKIN_BUBBLE_TYPE = 3101;
}
