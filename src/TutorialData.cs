/// <summary>
/// run distances (meters) at which each tutorial step shows, in the order the HUD's arrows come
/// </summary>
public static class TutorialData
{
    public const int DISTANCE_BASH_PUNKS = 100;
    public const int DISTANCE_JUMPING = 200;
    public const int DISTANCE_SLIDING = 375;
    public const int DISTANCE_TURNING = 575;
    public const int DISTANCE_TILTING = 800;
    public const int DISTANCE_SCORE_MULTIPLIER = 900;
}
