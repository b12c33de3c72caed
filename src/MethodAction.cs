/// <summary>
/// Untyped action callback taking one object argument.
/// </summary>
public delegate void MethodAction(object args);
