// Stands in for the Simple Android Notifications plugin's NotificationManager, the device's local notification
// service: it keeps what is scheduled (as the plugin's own NotificationParams) and counts the cancels, for the
// host to read back, and logs each (title and delay) and each cancel. Nothing is shown.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        /// <summary>The notifications scheduled and not cancelled, in the order they were sent.</summary>
        public static readonly List<NotificationParams> Scheduled = new List<NotificationParams>();

        /// <summary>How many times CancelAll was called.</summary>
        public static int CancelCount;

        static int nextId = 1;

        /// <summary>Schedules a notification after the delay, with the app's icon as its large icon; returns its id.</summary>
        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon)
        {
            NotificationParams notification = new NotificationParams
            {
                Id = nextId++,
                Delay = delay,
                Title = title,
                Message = message,
                SmallIcon = smallIcon,
                SmallIconColor = smallIconColor,
                LargeIcon = "app_icon",
            };
            Scheduled.Add(notification);
            Debug.Log("Notification: '" + title + "' in " + delay);
            return notification.Id;
        }

        /// <summary>Cancels every scheduled notification.</summary>
        public static void CancelAll()
        {
            Scheduled.Clear();
            Debug.Log("Notifications: all cancelled");
            CancelCount++;
        }
    }
}
