/*
 * Named message with a sender, an optional content object and a lazily created string-keyed bag of
 * extra values; it can be built from loose dictionaries or copied from another message, enumerated
 * as key-value pairs, and posted through MessageCenter.Instance with Send.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class Message : IEnumerable<KeyValuePair<string, object>>
{
    public Dictionary<string, object> dicDatas;

    public string Name { get; private set; }
    public object Sender { get; private set; }
    public object Content { get; set; }

    public Message(string name, object sender, object content = null, params object[] dicParams)
    {
        Name = name;
        Sender = sender;
        Content = content;
        // Each extra argument must be exactly Dictionary<string, object>; other types, subclasses
        // included, are logged and skipped, and later dictionaries overwrite earlier keys, so
        // {a:1} then {a:2} leaves a = 2.
        var iter = dicParams.GetEnumerator();

        while (iter.MoveNext())
        {
            var param = iter.Current;

            if (param.GetType() != typeof(Dictionary<string, object>))
            {
                Debug.LogWarningFormat("Warning: Message dicParam Type Is Not Dictionary. Type: {0}", param.GetType());
                continue;
            }

            var iterPair = (param as Dictionary<string, object>).GetEnumerator();

            while (iterPair.MoveNext())
            {
                var kv = iterPair.Current;
                this[kv.Key] = kv.Value;
            }
        }
    }

    public Message(Message message)
    {
        Name = message.Name;
        Sender = message.Sender;
        Content = message.Content;
        // The copy builds its own dictionary, so later adds or removes on either message leave the
        // other unchanged, though the stored values themselves are shared.
        if (message.dicDatas == null) return;
        var iter = message.dicDatas.GetEnumerator();

        while (iter.MoveNext())
        {
            var kv = iter.Current;
            this[kv.Key] = kv.Value;
        }
    }

    /// <summary>
    /// A missing key and a stored null both read as null; writing creates the dictionary on first
    /// use and replaces any existing value for the key.
    /// </summary>
    public object this[string key]
    {
        get
        {
            if (dicDatas == null) return null;
            return dicDatas.ContainsKey(key) ? dicDatas[key] : null;
        }

        set
        {
            if (dicDatas == null) dicDatas = new Dictionary<string, object>();

            if (dicDatas.ContainsKey(key))
            {
                dicDatas[key] = value;
            }
            else
            {
                dicDatas.Add(key, value);
            }
        }
    }

    public void Add(string key, object value)
    {
        this[key] = value;
    }

    public void Remove(string key)
    {
        if (dicDatas == null) return;
        if (dicDatas.ContainsKey(key)) dicDatas.Remove(key);
    }

    public void Send()
    {
        MessageCenter.Instance.SendMessage(this);
    }

    public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
    {
        if (dicDatas == null) yield break;
        var iter = dicDatas.GetEnumerator();

        while (iter.MoveNext())
        {
            var obj = iter.Current;
            yield return obj;
        }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
