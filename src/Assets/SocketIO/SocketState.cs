/// <summary>
/// Names six states a socket connection can be in, with None as the default.
/// </summary>
public enum SocketState
{
    None,
    Connecting,
    Open,
    Running,
    Close,
    Error
}
