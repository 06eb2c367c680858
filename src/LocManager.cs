/// <summary>
/// Gives English text for the four tutorial keys; any other key comes back as it is.
/// </summary>
public static class LocManager {
    public static string Get(string key) => key switch {
        "Tutorial.HowToPlayTitle" => "How to play",
        "Tutorial.HowToPlay1" => "Hold the screen to run",
        "Tutorial.HowToPlay2" => "Let go to stop",
        "Tutorial.HowToPlay3" => "Don't run into a swinging obstacle",
        _ => key
    };
}
