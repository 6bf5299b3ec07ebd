/// <summary>
/// Mission kinds; each name becomes part of a PlayerPrefs progress key.
/// </summary>
public enum MissionType
{
    Boost
}
