// A game system registered with ModuleManager; Load/Release hook its server handlers in and out.
public abstract class BaseModule
{
    public bool AutoRegister { get; set; }

    public void Load()
    {
        if (AutoRegister) ModuleManager.Instance.Register(this);
        OnLoad();
    }

    public void Release()
    {
        OnRelease();
    }

    protected virtual void OnLoad() { }

    protected virtual void OnRelease() { }
}
