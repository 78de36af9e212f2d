// Plain stand-in for the IGAWorks plugin (IgaworksUnityAOS): every call prints; Adpopcorn rewards come
// only from a ledger that starts empty (setting STANDIN_ADPOPCORN_REWARD or a test credits one).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace IgaworksUnityAOS
{
	public static class IgaworksUnityPluginAOS
	{
		/// <summary>Pending Adpopcorn rewards: reward key and quantity.</summary>
		internal static readonly List<KeyValuePair<string, int>> Rewards = new List<KeyValuePair<string, int>>();
		static int sKeys;

		public static Action<string, string, string, string, string> OnGetRewardInfo;
		public static Action<bool, string> OnDidGiveRewardItemRequestResult;
		public static Action OnClosedOfferwallPage;

		static IgaworksUnityPluginAOS()
		{
			int quantity;
			if (int.TryParse(Environment.GetEnvironmentVariable("STANDIN_ADPOPCORN_REWARD"), out quantity)) {
				AddReward(quantity);
			}
		}

		internal static void AddReward(int quantity) { Rewards.Add(new KeyValuePair<string, int>("standin_reward_" + ++sKeys, quantity)); }

		static void Print(string call, params object[] args) { World.Print("[igaworks] " + call + "(" + string.Join(", ", args) + ")"); }

		public static void InitPlugin() { Print("InitPlugin"); }

		public static class Common
		{
			public static void startApplication() { Print("Common.startApplication"); }
			public static void startSession() { Print("Common.startSession"); }
			public static void endSession() { Print("Common.endSession"); }
			public static void setUserId(string userId) { Print("Common.setUserId", userId); }
			public static void setClientRewardEventListener() { Print("Common.setClientRewardEventListener"); }

			/// <summary>Hands each pending reward to OnGetRewardInfo; it stays pending until didGiveRewardItem.</summary>
			public static void getClientPendingRewardItems()
			{
				Print("Common.getClientPendingRewardItems");
				foreach (KeyValuePair<string, int> reward in Rewards.ToArray()) {
					OnGetRewardInfo?.Invoke("standin_campaign", "stand-in offer", reward.Value.ToString(), "standin_cv", reward.Key);
				}
			}

			public static void didGiveRewardItem(string cv, string rewardkey)
			{
				Print("Common.didGiveRewardItem", cv, rewardkey);
				bool given = Rewards.RemoveAll(r => r.Key == rewardkey) > 0;
				OnDidGiveRewardItemRequestResult?.Invoke(given, rewardkey);
			}
		}

		public static class Adpopcorn
		{
			public static void setAdpopcornOfferwallEventListener() { Print("Adpopcorn.setAdpopcornOfferwallEventListener"); }
			public static void setSensorLandscapeEnable(bool enable) { Print("Adpopcorn.setSensorLandscapeEnable", enable); }
			/// <summary>
			/// Nothing opens and OnClosedOfferwallPage is never raised in this stub, whereas the
			/// IGAWorks plugin shows the Adpopcorn offerwall page.
			/// </summary>
			public static void openOfferwall() { Print("Adpopcorn.openOfferwall"); }
		}

		public static class Adbrix
		{
			public static void buy(string productId) { Print("Adbrix.buy", productId); }
			public static void firstTimeExperience(string name) { Print("Adbrix.firstTimeExperience", name); }
			public static void retention(string name) { Print("Adbrix.retention", name); }
			public static void retention(string name, string subName) { Print("Adbrix.retention", name, subName); }
		}

		public static class LiveOps
		{
			public static void initialize() { Print("LiveOps.initialize"); }
			public static void resume() { Print("LiveOps.resume"); }
		}
	}
}
