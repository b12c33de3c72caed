using System.Collections.Generic;

// The app's event bus: listeners of a name are called synchronously, in the order they were added.
public class MessageCenter : Singleton<MessageCenter>
{
    readonly Dictionary<string, List<MessageEvent>> listeners = new Dictionary<string, List<MessageEvent>>();

    public void AddListener(string messageName, MessageEvent handler)
    {
        List<MessageEvent> list;
        if (!listeners.TryGetValue(messageName, out list)) listeners[messageName] = list = new List<MessageEvent>();
        list.Add(handler);
    }

    public void RemoveListener(string messageName, MessageEvent handler)
    {
        List<MessageEvent> list;
        if (listeners.TryGetValue(messageName, out list)) list.Remove(handler);
    }

    // Calls a copy of the list, so a handler may add or remove listeners (itself too) while it runs.
    public void SendMessage(Message message)
    {
        List<MessageEvent> list;
        if (!listeners.TryGetValue(message.Name, out list)) return;
        foreach (MessageEvent handler in list.ToArray()) handler(message);
    }

    public void SendMessage(string name, object sender)
    {
        SendMessage(new Message(name, sender));
    }

    public void SendMessage(string name, object sender, object content, params object[] dicParams)
    {
        SendMessage(new Message(name, sender, content, dicParams));
    }
}
