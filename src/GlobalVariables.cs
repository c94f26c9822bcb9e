/// <summary>
/// Holds one app-wide flag, removeAds, in a static field.
/// </summary>
public class GlobalVariables
{
    public static bool removeAds;
}
