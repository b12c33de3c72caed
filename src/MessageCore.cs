/*
 * IMessage implementation holding a name fixed at construction plus a settable body and type
 * string; the shorter constructors pass null for whatever they omit.
 */
using System;

/// <summary>
/// 消息核心(消息体)
/// </summary>
public class MessageCore : IMessage
{
    private string m_name; //消息名称
    private string m_type; //消息类型
    private object m_body; //消息类型--通知体  

    public MessageCore(string name) : this(name, null, null)
    {
    }

    public MessageCore(string name, object body) : this(name, body, null)
    {
    }

    public MessageCore(string name, object body, string type)
    {
        m_name = name;
        m_body = body;
        m_type = type;
    }

    public override string ToString()
    {
        // A null body or type prints as the word null, so name "Login" with nothing else yields
        // three lines ending in Body:null and Type:null.
        string msg = "Notification Name: " + Name;
        msg += "\nBody:" + ((Body == null) ? "null" : Body.ToString());
        msg += "\nType:" + ((Type == null) ? "null" : Type);

        return msg;
    }

    public virtual string Name
    {
        get { return m_name; }
    }

    /// <summary>
    /// 消息体
    /// </summary>
    public virtual object Body
    {
        get { return m_body; }
        set { m_body = value; }
    }

    /// <summary>
    /// 消息类型
    /// </summary>
    public virtual string Type
    {
        get { return m_type; }
        set { m_type = value; }
    }
}
