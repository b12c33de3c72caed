using System;
using System.Collections.Generic;
using UnityEngine;

// Command controller and manager registry of the app; AppFacade derives from it.
public class Facade
{
    readonly Dictionary<string, Type> commands = new Dictionary<string, Type>();
    readonly Dictionary<string, Component> managers = new Dictionary<string, Component>();

    protected Facade()
    {
        InitFramework();
    }

    protected virtual void InitFramework()
    {
    }

    public void RegisterCommand(string commandName, Type commandType)
    {
        commands[commandName] = commandType;
    }

    public void RemoveMultiCommand(params string[] commandNames)
    {
        foreach (string name in commandNames) commands.Remove(name);
    }

    // Runs a new instance of the registered command at once; a name with no command is ignored.
    public void SendMessageCommand(string message, object body = null)
    {
        Type type;
        if (commands.TryGetValue(message, out type))
            ((ICommand)Activator.CreateInstance(type)).Execute(new MessageCore(message, body));
    }

    // Managers live on the scene object "GameManager"; a name already added returns its live component.
    public T AddManager<T>(string typeName) where T : Component
    {
        Component manager;
        if (managers.TryGetValue(typeName, out manager) && manager != null) return (T)manager;
        T added = GameObject.Find("GameManager").AddComponent<T>();
        managers[typeName] = added;
        return added;
    }

    public T GetManager<T>(string typeName) where T : class
    {
        Component manager;
        return managers.TryGetValue(typeName, out manager) ? manager as T : null;
    }
}
