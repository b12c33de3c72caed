/*
 * Lazily created registry that maps a module's type to one BaseModule instance. RegisterAllModules
 * calls Load on a new MainModule and a new GamePlayModule; it does not add them to the registry
 * itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ModuleManager
{
    private static ModuleManager instance;
    private Dictionary<Type, BaseModule> dicModules = null;
    public ModuleManager()
    {
        dicModules = new Dictionary<Type, BaseModule>();
    }

    public static ModuleManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ModuleManager();
            }
            return instance;
        }
    }
    /// <summary>
    /// 获取对应类型的模块脚本
    /// </summary>
    public T Get<T>() where T : BaseModule
    {
        Type type = typeof(T);
        // An unregistered type returns null rather than throwing.
        if (!dicModules.ContainsKey(type))
        {
            return null;
        }

        return dicModules[type] as T;
    }
    public void RegisterAllModules()
    {
        LoadModule(new MainModule());
        LoadModule(new GamePlayModule());
    }

    private void LoadModule(BaseModule baseModule)
    {
        baseModule.Load();
    }

    public void Register(BaseModule module)
    {
        // Registers the module under its runtime type, so Get succeeds only for that exact type.
        Type key = module.GetType();
        Register(key, module);
    }

    public void Register(Type key, BaseModule module)
    {
        // The first module registered for a key wins, and later registrations under that key are
        // ignored.
        if (!dicModules.ContainsKey(key))
        {
            dicModules.Add(key, module);
        }
    }
}
