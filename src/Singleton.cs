/*
 * Lazily created generic singleton base; the protected constructor logs an error when an instance
 * already exists and then calls the virtual Init hook.
 */
using UnityEngine;

public abstract class Singleton <T> where T : class,new (){

    protected static T _Instance = null;
	
    public static T Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new T();
            }
            return _Instance;
        }
    }

    protected Singleton() {
        if (_Instance != null) {
            string msg = string.Format("This {0} Singleton Instance is not null !!!", typeof (T));
            UnityEngine.Debug.LogError ("SingletonException:" + msg);
        }
        // Init runs before the derived constructor body, so fields assigned only in that body are
        // still unset inside Init overrides.
        Init();
    }

    ~Singleton() {}

    public virtual void Init(){ }
}
