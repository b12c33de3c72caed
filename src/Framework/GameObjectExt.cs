using UnityEngine;

public static class GameObjectExt
{
    // A new scene object named after T holding a T; it goes with the scene.
    public static T CreateTemporaryGameObjectWithComponent<T>() where T : Component
    {
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }
}
