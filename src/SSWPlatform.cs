/*
 * Bridges Unity to the Android activity. Each method looks up UnityPlayer.currentActivity through
 * JNI and calls the Java method of the given name on it, passing its arguments unchanged. Nothing
 * is cached, so every call builds new class and object wrappers. These calls work only when the
 * game runs as an Android player.
 */
using UnityEngine;

public class SSWPlatform
{
	public static void InitSSW (string appid, string secret) {
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");  
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		jo.Call ("SSWInit", appid, secret); // Call Java SSWInit
	}

	public static void InitSSWADS (string appid) {
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");  
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity"); 
		// Passes a fixed text label as the second argument, after appid.
		jo.Call ("initSSWAD", appid, "游戏大厅"); 
	}

	public static void ExitSSWADS () {
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");  
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity"); 
		jo.Call ("exitSSW"); 
	}

	public static void ReportScore(string score){
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");  
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity"); 
		jo.Call ("SSWUpdateScore", score); 
	}

	/// <summary>
	/// The three ShowRank overloads map to Java SSWShowRank calls with no argument, with an order
	/// flag, or with an order flag and a mode.
	/// </summary>
	public static void ShowRank(){
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");  
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity"); 
		jo.Call ("SSWShowRank"); 
	}

	public static void ShowRank(bool order){
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");  
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity"); 
		jo.Call ("SSWShowRank", order); 
	}

	public static void ShowRank(bool order,string mode){
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");  
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity"); 
		jo.Call ("SSWShowRank", order, mode); 
	}
}
