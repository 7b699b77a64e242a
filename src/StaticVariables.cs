/// <summary>
/// Shared static state: a score, two level counters, underscore-separated gun unlock flags and a
/// popup flag.
/// </summary>
public class StaticVariables
{
    public static int _scoreVal;

    public static int _unlockedLevels;

    public static int _unlockedLevels1;

    public static string _unlockedGuns = "1_0_0_0_0_0";

    public static bool unlockAllLevelsShowing;
}
