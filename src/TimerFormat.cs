/// <summary>
/// Formats seconds for GameGUI's "Time:" label.
/// </summary>
public static class TimerFormat {

    // "mm:ss": 257 gives "04:17".
    public static string FormatTime(int seconds)
    {
        return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
    }

}
