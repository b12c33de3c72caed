// Ids sent to the server as plain ints (red points, click events, feature switches).
public static class Enum_RedPoint
{
    public const int EmailRed = 36;
}

public static class Enum_RedPointState
{
    public const int None = 0;
}

public static class FuncSwitchState
{
    public const int kSwtichKeFu = 4;
}
