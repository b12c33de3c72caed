/// <summary>
/// Mail states in order: unread, read, then taken.
/// </summary>
public enum MailState
{
	unread = 0,
	read = 1,
	taken = 2
}
