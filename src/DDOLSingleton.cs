/*
 * Lazily created generic singleton base that, once Init runs, binds to a shared scene object kept
 * alive across scene loads; all subclasses calling this Init share that one named GameObject.
 */
using UnityEngine;

public abstract class DDOLSingleton <T> where T : class,new()
{
    protected static T _Instance = null;
    
    public Transform transform;
    public GameObject gameObject;
    
    public static T Instance {
        get {
            // The getter itself only constructs T; Init must run before transform or gameObject
            // are used.
            if (_Instance == null) {
                _Instance = new T();
            }
            return _Instance;
        }
    }
		
    public virtual void Init()
    {
        gameObject = GameObject.Find("Hotfix.DDOLGameObject");
        if(null == gameObject)
            gameObject = new GameObject ("Hotfix.DDOLGameObject");
        
        this.transform = gameObject.transform;

        MonoBehaviour.DontDestroyOnLoad (gameObject);
    }
    
    public virtual void Destroy(GameObject obj)
    {
        GameObject.Destroy(obj);
    }
}
