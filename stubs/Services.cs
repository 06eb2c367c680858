//Stand-ins for sound, analytics and ads, which don't run here: each call logs a line.

public static class AudioManager {
    public static void PlayRaceStart() => Debug.Log("Sound: race start");
    public static void PlayLevelComplete() => Debug.Log("Sound: level complete");
    public static void PlayStar() => Debug.Log("Sound: star");
}

public static class AnalyticsManager {
    public static void OnLevelStarted(int level) => Debug.Log($"Analytics: level {level} started");
    public static void OnLevelCompleted(int level) => Debug.Log($"Analytics: level {level} completed");
}

public static class AdsManager {
    public static void AttemptShowAd() => Debug.Log("Ads: no ad ready");
}
