/// <summary>
/// One place for the game to reach the Android SDK bridges.
/// </summary>
public static class EasySDK {
	public static void CallFeedBack () {
		UmengController.UmengFeedBack();
	}

	public static void CallShare (string text) {
		SocialSdkController.OpenShare(text);
	}
}
