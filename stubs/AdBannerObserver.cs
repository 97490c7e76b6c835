// Stand-in for the ad banner plug-in (an ad service, not rebuilt): shows no ad and opens no connection.
public static class AdBannerObserver {
	public static bool initialized;

	public static void Initialize(string publisherId, bool testing, string option, float refreshSeconds, bool show) {
		initialized = true;
	}
}
