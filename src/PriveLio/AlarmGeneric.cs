/*
 * Two static alarm back ends share the same Init, Register, Unregister and AllUnregister
 * signatures, so a caller can switch between them without changing its calls.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace PriveLio {

    public static class AlarmAndroid {
        // Android 에는 크게 초기화할 건 없음

		public static void Init() {
		}

		public static void Register(int index, string title, string message, DateTime date, bool isSoundEnabled = false) {
		}

        public static void Unregister(List<Alarm.Entry> unregisterEntrys, int index) {
		}

        public static void AllUnregister(List<Alarm.Entry> entrys) {
		}
    }

	public static class AlarmDummy
    {
		public static void Init() {
		}

		/// <summary>
		/// Each AlarmDummy method ignores its arguments and only logs a fixed line naming the call,
		/// which shows the call order without scheduling anything.
		/// </summary>
		public static void Register(int index, string title, string message, DateTime date, bool isSoundEnabled = false) {
            Debug.Log("PriveLio.Alarm - Register");
		}

        public static void Unregister(List<Alarm.Entry> unregisterEntrys, int index) {
            Debug.Log("PriveLio.Alarm - Unregister");
		}

        public static void AllUnregister(List<Alarm.Entry> entrys) {
            Debug.Log("PriveLio.Alarm - AllUnregister");
		}
	}

}
