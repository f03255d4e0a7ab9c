/*
 * Wraps a game analytics agent and a feedback screen on Android. The nested holder's static
 * constructor creates the agent class and the current activity on first use of Agent or Context.
 * Every later lifecycle call reuses them.
 */
using UnityEngine;
using UMGameAnalyticsLibForAndroid;

public class UmengController{
	
	public static string channel = null;//渠道设置为null值时，SDK会自动去读取清单文件中设置的UMENG CHANNEL值
	
	public static void InitUmeng (string appkey) {
		channel = "360";
		UMGameAgentInit ();
		// init with the activity runs before the level named Game is started.
		Agent.CallStatic("startLevel", new object[]{ "Game" });
	}
	
	public static void UmengFeedBack () {
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");  
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity"); 
		jo.Call ("ShowFeedback"); //调用Activity的方法
	}
	
	//单例构造
	private static class SingletonHolder {
		public static AndroidJavaClass instance_mobclick;
		public static AndroidJavaObject instance_context;
		/// <summary>
		/// Runs once, on first access; the using block disposes the UnityPlayer class wrapper but
		/// keeps the activity object it returned.
		/// </summary>
		static SingletonHolder() {
			instance_mobclick = new  AndroidJavaClass("com.umeng.analytics.game.UMGameAgent");
			UMGameAnalyticsTool.Init(instance_mobclick);
			using (AndroidJavaClass jo = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				instance_context = jo.GetStatic<AndroidJavaObject> ("currentActivity");  
			}
		}
	}
	
	protected static AndroidJavaClass Agent {
		get {return SingletonHolder.instance_mobclick;}
	}
	protected static AndroidJavaObject Context	{
		get {return SingletonHolder.instance_context;}
	}
	
	public static void UMGameAgentInit () {
		Agent.CallStatic ("init", Context);
	}
	
	//可选函数
	public static void onResume () {
		Agent.CallStatic ("onResume", Context);
	}
	
	public static void onResume (string appkey, string channelId) {
		Agent.CallStatic ("onResume", new object[]{ Context, appkey, channelId });
	}
	
	public static void onPause () {
		Agent.CallStatic ("onPause", Context);
	}
	
	public static void onKillProcess () {
		Agent.CallStatic ("onKillProcess", Context);
	}
}   
