using UnityEngine;

public static class GameObjectExtension
{

    public static T Get<T>(this GameObject _gameObject)
    {
        return _gameObject.GetComponent<T>();
    }
}
