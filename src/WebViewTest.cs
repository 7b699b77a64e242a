/// <summary>
/// Holds one process-wide static flag, which the tests reset and set.
/// </summary>
public class WebViewTest
{
    public static bool ismoreGamesShowing;
}
