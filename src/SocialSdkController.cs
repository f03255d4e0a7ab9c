/*
 * Calls the current Android activity's sharing methods through JNI, looking up
 * UnityPlayer.currentActivity on each call.
 */
using UnityEngine;

public class SocialSdkController {

	public static void InitSocial(string umengAppKey,string title,string content,string url,bool useQQ,bool useWeixin,bool useWeibo)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
		jo.Call("initShare",umengAppKey,title,content,url,useQQ,useWeixin,useWeibo);
	}

	public static void OpenShare(string shareContent,string shareTitle)
	{
		// The title is logged before the Java call.
		Debug.Log(shareTitle);
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
		jo.Call("openShare",shareContent,shareTitle);
	}

	public static void OpenShare(string shareContent)
	{
		// The one-argument form passes an empty title to the two-argument form.
		OpenShare(shareContent,string.Empty);
	}
}
