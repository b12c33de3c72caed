/// <summary>
/// Parameterless void callback, the zero-argument form of Callback.
/// </summary>
public delegate void Callback();
