// Plain stand-in for the TNK ad SDK (TnkAd): calls print; points come only from a ledger that starts
// empty (setting STANDIN_TNK_POINTS or a test), and results reach the named GameObject by message.
using System;
using UnityEngine;

namespace TnkAd
{
	/// <summary>Receives the SDK's results by message on its GameObject.</summary>
	public class EventHandler : MonoBehaviour
	{
		public virtual void onFailure(int errCode) { }
		public virtual void onLoad() { }
		public virtual void onReturnPurchaseItem(long curPoint, long seqId) { }
		public virtual void onReturnQueryPoint(int point) { }
		public virtual void onShow() { }
		public virtual void onVideoCompleted(bool skipped) { }

		// A message carries one value: "curPoint,seqId".
		void onReturnPurchaseItemImpl(string message)
		{
			string[] values = message.Split(',');
			onReturnPurchaseItem(long.Parse(values[0]), long.Parse(values[1]));
		}
	}

	public class Plugin
	{
		/// <summary>Points earned and not yet spent (setting STANDIN_TNK_POINTS).</summary>
		internal static int Points;
		static long sSeq;

		static Plugin() { int.TryParse(Environment.GetEnvironmentVariable("STANDIN_TNK_POINTS"), out Points); }

		public static Plugin Instance { get; } = new Plugin();

		public void initInstance() { Print("initInstance()"); }
		public void setUserName(string userName) { Print("setUserName(" + userName + ")"); }
		public void applicationStarted() { Print("applicationStarted()"); }
		public void showAdList(string title) { Print("showAdList(" + title + ")"); }

		public void queryPoint(string handlerName)
		{
			Print("queryPoint(" + handlerName + "): " + Points);
			Send(handlerName, "onReturnQueryPoint", Points);
		}

		/// <summary>Spends the points; beyond the balance nothing is spent and seqId is -1.</summary>
		public void purchaseItem(int cost, string itemName, string handlerName)
		{
			long seq = -1;
			if (cost >= 0 && cost <= Points) {
				Points -= cost;
				seq = ++sSeq;
			}
			Print("purchaseItem(" + cost + ", " + itemName + "): left " + Points + ", seq " + seq);
			Send(handlerName, "onReturnPurchaseItemImpl", Points + "," + seq);
		}

		public void prepareVideoAd(string placement, string handlerName) { Print("prepareVideoAd(" + placement + ")"); }

		static void Print(string line) { World.Print("[tnk] " + line); }

		static void Send(string handlerName, string method, object value)
		{
			GameObject handler = GameObject.Find(handlerName);
			if (handler == null) {
				Print("no object " + handlerName + " for " + method);
				return;
			}
			handler.SendMessage(method, value);
		}
	}
}
