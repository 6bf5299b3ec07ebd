/*
 * Declares a nested notifications class with one static badge-clearing entry point.
 */
using UnityEngine;

namespace AVHiddenInterface
{
    class IPhoneInterface
    {

        public class Notifications
        {
            public static void ClearBadgeNumber ()
            {
            }
        }

    }
}
