/// <summary>
/// Holds the version number as a compile-time string constant.
/// </summary>
public class AMMSettings
{

    public const string VERSION_NUMBER = "1.6";

}
