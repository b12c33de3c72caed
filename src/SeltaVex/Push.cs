/*
 * Receives Firebase push messages, turns each data payload into a validated Msg and passes it to
 * the registered handlers, which may grant the item through ProcessGainItem. The static
 * constructor creates the messaging implementation once, hooks the token and message callbacks,
 * and restores the enabled flag from PlayerPrefs. The Enable setter persists that flag and mirrors
 * it to an analytics user property.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using PriveLio;
using Firebase.Analytics;
using Firebase;
using Firebase.Storage;
using Firebase.Messaging;


namespace SeltaVex
{
	public static class Push
	{
		static FIRMImpl impl;

		static bool enable;
		public static bool Enable
		{
			// Every set writes 1 or 0 under "push_noti" and reports the same value as the "noti"
			// user property, even when the value is unchanged.
			set
			{
				enable = value;

				int val = enable ? 1 : 0;
				PlayerPrefs.SetInt("push_noti", val);

				FirebaseAnalytics.SetUserProperty("noti", GetNotificationValue());
			}

			get
			{
				return enable;
			}
		}

		public class Msg
		{
			private bool isWrong;

			public string title;
			public string desc;
			public string item;
			public int amount;

			public bool IsWrong { get { return isWrong; } }

			/// <summary>
			/// isWrong starts true and is cleared only after both item and amount pass, so any
			/// early return leaves the message rejected. For example, amount "0" parses but fails
			/// the positive check, while "abc" and "3000000000" fail parsing. The title, desc and
			/// item keys are read through the indexer, so a missing key throws instead.
			/// </summary>
			public Msg(IDictionary<string, string> dic)
			{
				isWrong = true;

				title = dic["title"];
				desc = dic["desc"];
				item = dic["item"];

				if (Wallet.Get(item) == null)
				{
					PriveLio.Diagnostics.Debugger.Assert(false, "SeltaVex.Push _ itemKey is wrong");
					return;
				}

				int amountVal = -1;
				try
				{
					amountVal = Int32.Parse(dic["amount"]);
				}
				catch (FormatException)
				{
					PriveLio.Diagnostics.Debugger.Assert(false, "SeltaVex.Push _ amount value _ wrong format");
					return;
				}
				catch (OverflowException)
				{
					PriveLio.Diagnostics.Debugger.Assert(false, "SeltaVex.Push _ amount value _ overflow");
					return;
				}

				if (amountVal <= 0)
				{
					PriveLio.Diagnostics.Debugger.Assert(false, "SeltaVex.Push _ item amount <= 0");
					return;
				}

				amount = amountVal;

				isWrong = false;
			}

		}

		static Action<Msg> onMsgReceived;

		static Push()
		{
			if (impl == null)
			{
				impl = FIRMImpl.Create();
				impl.AddTokenReceivedEvent(OnFIRTokenReceived);
				impl.AddMessageHandler(OnFIRMessageReceived);
			}

			// A missing pref reads as 0, so pushes start disabled, and assigning through the
			// property rewrites both the pref and the analytics value.
			Enable = PlayerPrefs.GetInt("push_noti", 0) == 1;
		}

		static string GetNotificationValue()
		{
			if (enable)
			{
				return "1";
			}
			else if (!enable)
			{
				return "0";
			}
			else
			{
				PriveLio.Diagnostics.Debugger.Assert(false, "SeltaVex.Push enable error");
			}

			return "0";
		}

		static void ProcessMessageData(IDictionary<string, string> dic)
		{
			// Messages reach the handlers whatever Enable holds, and this path grants no item
			// itself.
			Msg msg = new Msg(dic);

			if (msg.IsWrong)
			{
				PriveLio.Diagnostics.Debugger.Assert(false, "---- SeltaVex.Push _  Message is wrong format");
				return;
			}

			if (onMsgReceived != null)
				onMsgReceived(msg);
		}

		static void OnFIRMessageReceived(object sender, MessageReceivedEventArgs args)
		{
			if (args.Message.Data == null)
				return;
			ProcessMessageData(args.Message.Data);
		}

		static void OnFIRTokenReceived(object sender, TokenReceivedEventArgs token)
		{
			PriveLio.Diagnostics.Debugger.Log("devicetoken : " + token.Token);
			DWATTHelper.logEvent("devicetoken", token.Token);
		}

		/// <summary>
		/// 푸시에 의해 보상받은 아이템을 처리함
		/// </summary>
		/// <param name="msg">푸시 메세지</param>
		public static void ProcessGainItem(Msg msg)
		{
			Wallet.Gain(msg.item, msg.amount);
			Wallet.Save();
		}

		/// <summary>
		/// 푸시가 왔을 경우 호출되는 핸들러를 설정힘
		/// </summary>
		public static void AddMessageHandler(Action<Msg> handler)
		{
            onMsgReceived += handler;
        }

        public static void RemoveMessageHandler(Action<Msg> handler)
        {
            onMsgReceived -= handler;
        }
	}
}
