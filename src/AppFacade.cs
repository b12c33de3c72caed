/*
 * Lazily built singleton facade: its InitFramework override registers StartUpCommand under the
 * name "StartUp", and StartUp sends that message with a null body, then passes the same name to
 * RemoveMultiCommand.
 */
using UnityEngine;

public class AppFacade : Facade
{
    private static AppFacade _instance;

    public AppFacade()
    {
    }

    public static AppFacade Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AppFacade();
            }
            return _instance;
        }
    }

    protected override void InitFramework()
    {
        base.InitFramework();
        RegisterCommand("StartUp", typeof(StartUpCommand));
    }

    public void StartUp()
    {
        SendMessageCommand("StartUp", null);
		RemoveMultiCommand("StartUp"); 
    }

}
