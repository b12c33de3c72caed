/// <summary>
/// State change callback receiving sender, new state, then old state.
/// </summary>
public delegate void StateChangeEvent(object sender, EnumObjectState newState, EnumObjectState oldState);
