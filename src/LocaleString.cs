/*
 * Holds one text per language field and, through reflection, reads or writes the field whose name
 * is the locale code.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

[System.Serializable]
public class LocaleString  {
    public string EN;
    public string SE;
    public string DK;
    public string NO;
    public string DE;

    public static implicit operator string(LocaleString val) {
        // Locale.name must match a field name such as DE exactly. Otherwise GetField returns null
        // and this call throws.
        return (string)val.GetType().GetField(Locale.name).GetValue(val);
    }

    public override string ToString() {
        return (string)this.GetType().GetField(Locale.name).GetValue(this);
    }

    public void Set(string locale, string value) {
        this.GetType().GetField(locale).SetValue(this, value);
    }

    public void SetAll(string value) {
        this.EN = this.SE = this.DK = this.NO = this.DE = value;
    }
}
