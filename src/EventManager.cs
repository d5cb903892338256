using System;
using System.Collections.Generic;

/// <summary>
/// Named events whose handlers take one object. A handler may remove itself while its event is
/// dispatched: each dispatch runs over a copy of the handler list.
/// </summary>
public class EventManager
{

    public static readonly EventManager Instance = new EventManager();

    private Dictionary<string, List<Action<object>>> mListeners = new Dictionary<string, List<Action<object>>>();

    public void AddEventListener(string _name, Action<object> _listener)
    {
        if (!mListeners.ContainsKey(_name))
        {
            mListeners[_name] = new List<Action<object>>();
        }
        mListeners[_name].Add(_listener);
    }

    public void RemoveEventListener(string _name, Action<object> _listener)
    {
        if (mListeners.ContainsKey(_name))
        {
            mListeners[_name].Remove(_listener);
        }
    }

    public void DispatchEvent(string _name, object _param)
    {
        if (!mListeners.ContainsKey(_name))
        {
            return;
        }
        foreach (Action<object> listener in mListeners[_name].ToArray())
        {
            listener(_param);
        }
    }
}
