/*
 * Static UI helpers: recursive transform lookups, layer and name searches over whole hierarchies,
 * double Base64 and percent encoding, Unix timestamps, coroutine image loading, number formatting
 * with Chinese units, and stored device info. All the find helpers rest on deepFindTrans; the
 * device fields hold their defaults until SetDeviceInformation is called.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class UIUtil
{
    private static DEVICE_NAME m_DeviceName;
    private static DEVICE_TYPE m_DeviceType;

	/// <summary>
	/// Percent-encodes every UTF-8 byte, letters included, using Convert.ToString's hex digits; "A"
	/// becomes "%41".
	/// </summary>
	public static string UrlEncode(string str)
	{
		var builder = new StringBuilder();
		var bytes = System.Text.Encoding.UTF8.GetBytes(str);
		for (var i = 0; i < bytes.Length; i++)
		{
			builder.Append("%" + System.Convert.ToString(bytes[i], 16));
		}
		return builder.ToString();
	}

	/// <summary>
	/// Inverse of Base64Encode: "YUdrPQ==" gives "aGk=", then "hi"; input that is not Base64 throws
	/// FormatException.
	/// </summary>
	public static string Base64Decode(string str)
	{
        // 需要解两次base64
        byte[] bytes = System.Convert.FromBase64String(str);
        bytes = System.Convert.FromBase64String(System.Text.Encoding.UTF8.GetString(bytes));
        return System.Text.Encoding.Default.GetString(bytes);
    }

	/// <summary>
	/// Base64-encodes the UTF-8 bytes, then encodes that text again; "hi" gives "YUdrPQ==".
	/// </summary>
	public static string Base64Encode(string str)
	{
        string one = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(str));
        return System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(one));
	}

	public static byte[] Base64EncodeByte(string str)
	{
		var inBytes = System.Text.Encoding.UTF8.GetBytes(str);
		// Base64 output length rounded up to a multiple of 4: 5 input bytes give 6.67, cut to 6,
		// then padded to 8.
		var length = (long)(inBytes.Length * 1.3333333333333333);
		if (length % 4 != 0)
		{
			length += 4 - (length % 4);
		}
		var charBuffer = new char[length];
		System.Convert.ToBase64CharArray(inBytes, 0, inBytes.Length, charBuffer, 0);
		return System.Text.Encoding.Default.GetBytes(charBuffer);
	}

	/// <summary>
	/// Splits a UTF-16 char into two bytes, high byte first: 'A' gives {0x00, 0x41}.
	/// </summary>
	public static byte[] charToByte(char c)
	{
		byte[] b = new byte[2];
		b[0] = (byte)((c & 0xFF00) >> 8);
		b[1] = (byte)(c & 0xFF);
		return b;
	}

    /// <summary>
    /// Seconds since the Unix epoch in UTC; Convert.ToInt64 rounds the fraction to the nearest
    /// second instead of truncating.
    /// </summary>
    public static Int64 GetTimeStamp()
    {
        var ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        return Convert.ToInt64(ts.TotalSeconds);
    }
    public static string GetTimeStampStr()
    {
        var ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        return Convert.ToInt64(ts.TotalSeconds).ToString();
    }

    /// <summary>
    /// Tries path relative to parent first, but a parent whose name, trailing spaces trimmed,
    /// equals path wins; otherwise searches children depth-first in index order and returns the
    /// first hit, or null.
    /// </summary>
    static Transform deepFindTrans(Transform parent, string path)
    {
        Transform child = parent.Find(path);
        if (parent.name.TrimEnd(' ').Equals(path))
            return parent;
        
        if (child == null)
        {
            for(int i=0; i < parent.childCount ;i++)
            {
                child = deepFindTrans(parent.GetChild(i), path);
                if(null != child)
                    return child;
            }
        }
        return child;
    }
	public static Transform FindTransform(Transform parent, string path)
	{
        Transform child = deepFindTrans(parent, path);
		
		if (child == null)
		{
			return null;
		}
		
		return child;
	}

    /// <summary>
    /// A missing transform logs an error and gives null; a found one without a T component also
    /// gives null from GetComponent.
    /// </summary>
    public static T FindChild<T>(Transform parent, string path) where T: UnityEngine.Object
	{
        Transform child = deepFindTrans(parent, path);
		
		if (child == null)
		{
            Debug.LogError("transform no find: " + path);
            return default(T);
		}
				
        return child.GetComponent<T>();
	}

    public static GameObject FindObject(Transform parent, string path)
    {
        Transform child = deepFindTrans(parent, path);
        
        if (child == null)
        {
            Debug.LogError("transform no find: " + path);
            return null;
        }
        
        return child.gameObject;
    }

    /// <summary>
    /// Sets the layer on trans and every descendant; an unknown name (NameToLayer gives -1) logs
    /// and changes nothing.
    /// </summary>
    public static void ChangeLayer(Transform trans, string targetLayer)
    {
        if(LayerMask.NameToLayer(targetLayer) == -1)
        {
            Debug.Log("Layer中不存在,请手动添加LayerName");
            return;
        }
        trans.gameObject.layer = LayerMask.NameToLayer(targetLayer);
        foreach (Transform tran in trans)
        {
            ChangeLayer(tran, targetLayer);
        }
    }

    /// <summary>
    /// Follows nested AnimatorOverrideControllers down to the innermost base controller; without an
    /// override it returns the animator's controller as is.
    /// </summary>
    public static RuntimeAnimatorController GetAnimCtrl(Animator animator)
    {
        RuntimeAnimatorController ctrl = null;
        var overrideCtrl = animator.runtimeAnimatorController as AnimatorOverrideController;
        if (overrideCtrl == null)
            return animator.runtimeAnimatorController;
        while (overrideCtrl != null)
        {
            ctrl = overrideCtrl.runtimeAnimatorController;
            overrideCtrl = overrideCtrl.runtimeAnimatorController as AnimatorOverrideController;
        }
        return ctrl;
    }

    /// <summary>
    /// Pre-order walk adding trans and each descendant whose name matches: type 0 exact, 1
    /// contains, 2 starts with; other types add nothing. The list is appended to, not cleared.
    /// </summary>
    public static void  GetObjectsWithName(ref List<GameObject> listObj, Transform tran, string name, int type = 0)
    {
        if (type == 0 && tran.name.Equals(name))
        {
              listObj.Add(tran.gameObject);
        }
        else if (type == 1 && tran.name.Contains(name))
        {
              listObj.Add(tran.gameObject);
        }
        else if (type == 2 && tran.name.StartsWith(name))
        {
              listObj.Add(tran.gameObject);
        }
        for (int i = 0; i < tran.childCount;i++)
        {
            Transform child = tran.GetChild(i);
            GetObjectsWithName(ref listObj, child, name, type);
        }
    }

    public enum DEVICE_NAME
    {
        OTHERS,
        XIAOMI
    }

    public enum DEVICE_TYPE
    {
        OTHERS,
        ANDROID,
        IOS,
        WINDOWS
    }

    public static void SetDeviceInformation(DEVICE_NAME deviceName, DEVICE_TYPE deviceType)
    {
        m_DeviceName = deviceName;
        m_DeviceType = deviceType;
    }

    /// <summary>
    /// Returns the enum ordinal, 0 (OTHERS) until SetDeviceInformation sets it.
    /// </summary>
    public static int GetDeviceName()
    {
        return (int)m_DeviceName;
    }

    public static int GetDeviceType()
    {
        return (int)m_DeviceType;
    }

    /// <summary>
    /// Coroutine to run with StartCoroutine: an empty url only logs a warning; otherwise it waits
    /// for the download and sets a sprite covering the whole texture, pivot at bottom-left, or logs
    /// the error.
    /// </summary>
    public static IEnumerator LoadImage(Image img, string url)
    {
        if (url == string.Empty || url == "")
        {
            Debug.LogWarning("icon is empty");
            yield break;
        }

        var www = new WWW(url);
        yield return new WaitUntil(() => www.isDone);
            
        if (www.error == null)
        {
            Texture2D texture = www.texture;
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
            img.sprite = sprite;
        }
        else
        {
            Debug.LogError(www.error);
        }
    }
		

	static GameObject eventsystem;
	public static void ActiveUIEventSystem(bool enable)
	{
		// Looked up by name, then reused from the cache until it is destroyed.
		if(eventsystem == null)
		{
			eventsystem = GameObject.Find("EventSystem");
		}
		// Does nothing when no active object named EventSystem is found.
		if(eventsystem != null)
			eventsystem.gameObject.SetActive(enable);
	}

	/// <summary>
	/// Below 10000 returns the plain integer; from 10^4 it divides by 10^4, from 10^8 by 10^8, with
	/// two decimals and the unit: 123456 gives "12.35万", 150000000 gives "1.50亿".
	/// </summary>
	public static string FormatAmout(int amount)
	{
		float mamout = amount;
		string stramout = amount.ToString();
		string units = "";
		if (amount >= 100000000)
		{
			stramout = string.Format("{0}", (mamout / 100000000f).ToString("F2"));
			units = "亿";
		}
		else if (amount >= 10000)
		{
			stramout = string.Format("{0}", (mamout / 10000f).ToString("F2"));
			units = "万";
		}
		return stramout + units;
	}

}
