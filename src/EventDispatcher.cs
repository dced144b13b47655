using UnityEngine;
using System.Collections.Generic;

namespace com.welvavik.socialclubengine
{
	// The engine's namespace; its classes are the global ones below.
}

public delegate void EventHandlerFunction();
public delegate void DataEventHandlerFunction(CEvent e);

/// <summary>
/// What a listener with data receives: the event name, the payload and who dispatched it.
/// </summary>
public class CEvent
{
	public string type;
	public object data;
	public EventDispatcher dispatcher;

	public CEvent(string type, object data, EventDispatcher dispatcher)
	{
		this.type = type;
		this.data = data;
		this.dispatcher = dispatcher;
	}
}

/// <summary>
/// Base for components that send named events to their listeners. A listener added twice for the
/// same event is called once, and listeners may add or remove listeners while being called.
/// </summary>
public class EventDispatcher : MonoBehaviour
{
	private Dictionary<string, List<System.Delegate>> mListeners = new Dictionary<string, List<System.Delegate>>();

	public void addEventListener(string type, EventHandlerFunction listener)
	{
		AddListener(type, listener);
	}

	public void addEventListener(string type, DataEventHandlerFunction listener)
	{
		AddListener(type, listener);
	}

	public void removeEventListener(string type, EventHandlerFunction listener)
	{
		List<System.Delegate> listeners;
		if (listener != null && mListeners.TryGetValue(type, out listeners))
		{
			listeners.Remove(listener);
		}
	}

	public void dispatch(string type)
	{
		dispatch(type, null);
	}

	public void dispatch(string type, object data)
	{
		List<System.Delegate> listeners;
		if (!mListeners.TryGetValue(type, out listeners))
		{
			return;
		}
		CEvent e = new CEvent(type, data, this);
		foreach (System.Delegate listener in listeners.ToArray())
		{
			if (listener is EventHandlerFunction)
			{
				((EventHandlerFunction)listener)();
			}
			else
			{
				((DataEventHandlerFunction)listener)(e);
			}
		}
	}

	private void AddListener(string type, System.Delegate listener)
	{
		List<System.Delegate> listeners;
		if (!mListeners.TryGetValue(type, out listeners))
		{
			listeners = new List<System.Delegate>();
			mListeners[type] = listeners;
		}
		if (listener != null && !listeners.Contains(listener))
		{
			listeners.Add(listener);
		}
	}
}
