/*
 * Defines typed option objects for achievement requests on top of PDictionary. Each property reads
 * and writes a fixed string key through the base helpers, so whatever is set ends up as an
 * ordinary dictionary entry that can be serialized as is.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using JsonFx.Json;

public class PAchievementOptions : PDictionary
{
    public string playerid { get { return GetString("playerid"); } set { SetProperty("playerid", value); } }
    /// <summary>
    /// Returns null when the key is absent or not a list, and drops any element that is not a
    /// string.
    /// </summary>
    public List<string> friendslist { get { return GetList<string>("friendslist"); } set { SetProperty("friendslist", value); } }
    /// <summary>
    /// The getter returns a copy, so editing the returned dictionary changes nothing stored until
    /// it is assigned back.
    /// </summary>
    public PDictionary filters { get { return GetDictionary("filters"); } set { SetProperty("filters", value); } }
}

public class PAchievementStreamOptions : PDictionary
{
    public bool group { get { return GetBool("group"); } set { SetProperty("group", value); } }
    public string playerid { get { return GetString("playerid"); } set { SetProperty("playerid", value); } }
    public List<string> friendslist { get { return GetList<string>("friendslist"); } set { SetProperty("friendslist", value); } }
    public PDictionary filters { get { return GetDictionary("filters"); } set { SetProperty("filters", value); } }
    /// <summary>
    /// Unset or unparseable page and perpage read as 0.
    /// </summary>
    public int page { get { return GetInt("page"); } set { SetProperty("page", value); } }
    public int perpage { get { return GetInt("perpage"); } set { SetProperty("perpage", value); } }
    public string mode { get { return GetString("mode"); } set { SetProperty("mode", value); } }
    public string source { get { return GetString("source"); } set { SetProperty("source", value); } }
}
