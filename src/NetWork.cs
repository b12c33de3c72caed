/*
 * Tracks one socket connection through NetworkManager: Start must run first to fetch and
 * initialise the manager, Connect asks it to connect, and OnSocket routes connect, error and close
 * events to handlers that keep the connected flag in step. Losing an established connection opens
 * a tip panel whose OK button returns to the login scene and clears model data.
 */
using UnityEngine;
using DataBuilder;
using JsonFx.Json;
using Lang;
using LuaFramework;
using UnityEngine.Events;

public class NetWork : Singleton<NetWork>
{
    public bool         connected;
    public NetworkManager NT;

    public void Start()
    {
        NT = AppFacade.Instance.GetManager<NetworkManager>("NetworkManager");
        NT.InitNet(2);
    }

    public void Connect()
    {
        // An open connection is closed first so the new connect starts from a closed socket.
        if (connected)
        {
            Close();
            connected = false;
        }

        NT.SendConnect();
    }

    public void OnConnect()
    {
        Debug.Log("Network.OnConnect --- 成功建立连接");
        if (!NT.IsConnected()) {
            Debug.LogWarning("Network.OnConnect connected failed..");
        }
        // The flag is set even when the manager reports no connection; only a warning is logged.
        connected = true;
    }

    public void OnSocket(int key, ByteBuffer value)
    {
        switch (key)
        {
            case (int)NetEvent.ConnectSuccess:
                OnConnect();
                break;
            case (int)NetEvent.ConnectError:
                OnException();
                break;
            case (int)NetEvent.ConnectClose:
                OnDisconnect();
                break;
        }
    }

    public void Close()
    {
        if (connected)
        {
            // Clearing the flag first means a later close event will not open the disconnect tip.
            connected = false;
            NT.Close();
            Debug.Log("Network.Close...");
        }
        else
        {
            Debug.Log("Network.Close is not connected");
        }
    }

    public void OnException()
    {
		Debug.Log("Network.OnException --- 连接中断,异常断开");
		// Only the first error or close after a connection shows a tip, since the flag is cleared
		// here.
		if(connected)
		{
			connected = false;
			Debug.Log("Network.OnException net close");

			Tip tip = new Tip();
			tip.text = "连接中断,异常断开";
			tip.okAction = new UnityAction(() =>
				{
					GameManager._Instance.ChangeScene(EnumSceneType.Login, null);
					ModelManager.Instance.ClearAllData();
				});
			UIManager.Instance.OpenUI(EnumUIType.TipPanel, tip);
		}
    }

    public void OnDisconnect()
    {
		Debug.Log("Network.OnDisconnect --- 连接中断");
        if (connected)
        {
            connected = false;
            Debug.Log("Network.OnDisconnect net close");

            Tip tip = new Tip();
            tip.text = "连接中断";
            tip.okAction = new UnityAction(() =>
                {
                    GameManager._Instance.ChangeScene(EnumSceneType.Login, null);
                    ModelManager.Instance.ClearAllData();
                });
            UIManager.Instance.OpenUI(EnumUIType.TipPanel, tip);
        }
    }

    public bool IsConnected()
    {
        return NT.IsConnected();
    }
}
