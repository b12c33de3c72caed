using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

// The text language: a field name of LocaleString. Strings come from the Resources table "Locale" (JSON, key -> LocaleString).
public static class Locale
{
    public static string name = "EN";

    static Dictionary<string, LocaleString> table;

    // The text in the current language, or the key itself when the table has none.
    public static string GetString(string key)
    {
        if (table == null)
        {
            TextAsset asset = Resources.Load<TextAsset>("Locale");
            table = asset == null ? new Dictionary<string, LocaleString>() : JsonConvert.DeserializeObject<Dictionary<string, LocaleString>>(asset.text);
        }
        LocaleString text;
        string value = table.TryGetValue(key, out text) ? (string)text : null;
        return string.IsNullOrEmpty(value) ? key : value;
    }
}
