public enum EnumPropType
{
    Gold = 1,
    Energy = 2,
    Crystal = 3
}

// Feature switch ids of GameSwitchMgr (see EnumSwitchType).
public enum game_switch
{
    FullScreenAssist = 2
}

// Values of AppConst.Environment.
public enum ENVIRONMENT
{
    PRO,
    QA
}
