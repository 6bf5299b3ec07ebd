/*
 * String constants used as analytics event categories, so callers such as the notification
 * handlers share one spelling.
 */
using UnityEngine;

public class GAFlag
{
    public const string Notifications = "Notifications";
    public const string Purchase = "Purchase";
    public const string FirstOpen = "FirstOpen";
    public const string Mission = "Mission";
    public const string Facebook = "Facebook";
    public const string Powerup = "Powerup";
    public const string Runs = "Runs";
}
