/// <summary>
/// Constant key strings for agreement, IP, post, account ID and token settings.
/// </summary>
public static class BubblePrefs
{
	public const string AgreeXiYi = "Agree_XiYi";

	public const string IP = "bubble_ip";

	public const string Post = "bubble_post";

	public const string AccountId = "bubble_accountID";

	public const string TokenID = "bubble_tokenID";
}
