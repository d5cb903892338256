/// <summary>
/// The build that GameController records in CurrVersion.
/// </summary>
public enum BuildVersion
{
    VersionNumber
}
