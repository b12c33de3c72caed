/*
 * A module that only sets AutoRegister; its load and release hooks do nothing.
 */
using PriveLio;

/// <summary>
/// Main代理
/// </summary>
public class MainModule : BaseModule
{
    public MainModule()
    {
        AutoRegister = true;
    }

    protected override void OnLoad()
    {
    }

    protected override void OnRelease()
    {
    }
}
