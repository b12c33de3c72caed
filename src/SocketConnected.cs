/// <summary>
/// Parameterless callback signalled once a socket has connected.
/// </summary>
public delegate void SocketConnected();
