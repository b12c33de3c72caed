/*
 * Keeps one Entry per alarm id in memory, each holding a slot index that PlayerPrefs keeps for
 * that id across runs, and passes the index, text and time to AlarmAndroid on Android or to
 * AlarmDummy elsewhere. AllUnregister only reaches ids passed to Register during this run, because
 * it hands over the in-memory list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PriveLio
{
    // Local notifications. Each id keeps its alarm slot in PlayerPrefs "BM_ALARM_<id>", so a new registration replaces the old one.
    public static class Alarm
    {
        public class Entry
        {
            public string id;
            public int index;
            public DateTime date;
        }

        static readonly List<Entry> entries = new List<Entry>();

        static bool OnAndroid { get { return Application.platform == RuntimePlatform.Android; } }

        public static void Register(string id, string title, string message, DateTime date, bool isSoundEnabled)
        {
            string key = "BM_ALARM_" + id;
            Entry entry = entries.Find(e => e.id == id);
            if (entry == null)
            {
                if (!PlayerPrefs.HasKey(key))
                {
                    // First registration of this id on the device takes the next value of the
                    // counter. For example, ids "a" then "b" get slots 0 and 1 and keep them on
                    // later runs.
                    int next = PlayerPrefs.GetInt("BM_ALARM_NEXT", 0);
                    PlayerPrefs.SetInt("BM_ALARM_NEXT", next + 1);
                    PlayerPrefs.SetInt(key, next);
                }
                // An id keyed on an earlier run skips the counter and reuses its stored slot.
                entry = new Entry { id = id, index = PlayerPrefs.GetInt(key) };
                entries.Add(entry);
            }
            entry.date = date;
            if (OnAndroid)
                AlarmAndroid.Register(entry.index, title, message, date, isSoundEnabled);
            else
                AlarmDummy.Register(entry.index, title, message, date, isSoundEnabled);
        }

        public static void AllUnregister()
        {
            if (OnAndroid)
                AlarmAndroid.AllUnregister(entries);
            else
                AlarmDummy.AllUnregister(entries);
            // Only the in-memory list is cleared; the PlayerPrefs keys stay, so an id registered
            // again gets its old index back.
            entries.Clear();
        }
    }
}
