// Stand-in for the Umeng game analytics plug-in, not rebuilt: it keeps the agent class it is given.
using UnityEngine;

namespace UMGameAnalyticsLibForAndroid {
	public static class UMGameAnalyticsTool {
		private static AndroidJavaClass agent;

		public static void Init (AndroidJavaClass agentClass) {
			agent = agentClass;
		}
	}
}
