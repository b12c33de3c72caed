/*
 * Wraps a string-keyed dictionary of loosely typed values, such as decoded JSON, with typed
 * getters for subclasses. Scalar getters parse the stored value's ToString and fall back to a
 * default when the key is missing, null or unparseable. SetProperty adds or replaces entries.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

public class PDictionary : Dictionary<string, object>
{
    public PDictionary() { }

    /// <summary>
    /// Every key in the source must be a string, or the foreach cast throws; a null source gives an
    /// empty dictionary.
    /// </summary>
    public PDictionary(IDictionary data)
    {
        if (data != null)
        {
            foreach (string key in data.Keys)
            {
                this[key] = data[key];
            }
        }
    }

    protected long GetLong(string s)
    {
        long val = 0;
        // TryParse leaves val at 0 on failure, so "abc" reads as 0, while a stored int 42 becomes
        // "42" and then 42.
        if (ContainsKey(s) && this[s] != null) { long.TryParse(this[s].ToString(), out val); }
        return val;
    }

    protected float GetFloat(string s)
    {
        float val = 0;
        if (ContainsKey(s) && this[s] != null) { float.TryParse(this[s].ToString(), out val); }
        return val;
    }

    protected bool GetBool(string s)
    {
        bool val = false;
        // bool.TryParse accepts only "true" or "false" in any letter case, so a stored "1" reads
        // as false.
        if (ContainsKey(s) && this[s] != null) { bool.TryParse(this[s].ToString(), out val); }
        return val;
    }

    protected int GetInt(string s)
    {
        int val = 0;
        if (ContainsKey(s) && this[s] != null) { int.TryParse(this[s].ToString(), out val); }
        return val;
    }

    protected string GetString(string s)
    {
        if (!ContainsKey(s) || this[s] == null) { return string.Empty; }
        return this[s].ToString();
    }

    protected PDictionary GetDictionary(string s)
    {
        // A missing or non-dictionary entry yields a new empty PDictionary rather than null.
        PDictionary val = new PDictionary();
        if (ContainsKey(s) && (this[s] is IDictionary))
        {
            Dictionary<string, object> values = (Dictionary<string, object>)this[s];
            foreach (string key in values.Keys) { val.Add(key, values[key]); }
            return val;
        }
        return val;
    }

    protected List<T> GetList<T>(string s)
    {
        List<T> val = null;
        // A missing or non-list entry yields null. Items not of type T are skipped, so ["a", 3]
        // read as strings gives ["a"].
        if (ContainsKey(s) && (this[s] is IList))
        {
            val = new List<T>();
            foreach (object item in (IList)this[s])
            {
                if (item is T) { val.Add((T)item); }
            }
            return val;
        }
        return val;
    }

    protected void SetProperty(string key, object value)
    {
        if (ContainsKey(key)) { this[key] = value; }
        else { this.Add(key, value); }
    }

    public override string ToString()
    {
        if (!ContainsKey("name")) { return "No name field for type: " + this.GetType().ToString(); }
        return this["name"].ToString();
    }

}
