/// <summary>
/// Event callback receiving a single Message argument.
/// </summary>
public delegate void MessageEvent(Message msg);
