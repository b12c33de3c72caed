/// <summary>
/// Ad modes as distinct bit values (1, 16, 256), so they can be OR-combined.
/// </summary>
public static class AdManagerMode
{
	public const int Banner = 1;

	public const int Interstitial = 16;

	public const int Video = 256;
}
