using UnityEngine;

/// <summary>
/// Shorthand for a GameObject's component.
/// </summary>
public static class GameObjectExtension
{

    public static T Get<T>(this GameObject _gameObject)
    {
        return _gameObject.GetComponent<T>();
    }
}
