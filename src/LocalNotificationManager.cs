/*
 * Schedules three return-reminder notifications at 1, 3 and 7 days out, aligned to roughly midday,
 * once per app process. Start triggers the scheduling, which first cancels every pending
 * notification from the plugin and then, only if the "FirstPlay" pref is at least 1, queues new
 * ones. A static flag shared by all instances makes later Starts skip both the cancel and the
 * reschedule once a batch has been queued.
 */
using UnityEngine;
using System;

public class LocalNotificationManager : MonoBehaviour
{

    private DateTime now;
    private System.TimeSpan diff;
    private int timeOffset;
    /// <summary>
    /// Static, so it survives scene reloads; it is set only after sending, so when "FirstPlay" is
    /// below 1 the cancel still runs and a later Start tries again.
    /// </summary>
    private static bool isCancelled;

    void Start()
    {
        ScheduleLocalNotification();
        Debug.Log("ScheduleLocalNotification");
    }

    private void ScheduleLocalNotification()
    {
        if (!isCancelled)
        {
            Assets.SimpleAndroidNotifications.NotificationManager.CancelAll();
            if (PlayerPrefs.GetInt("FirstPlay") >= 1)
            {
                // Today's date with the current clock time; only the hour is used below, and
                // minutes are not subtracted, so 9:40 still gives a 3-hour offset and a 12:40
                // target.
                now = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
                if (now.TimeOfDay.Hours <= 12)
                {
                    // Offset to today's noon, e.g. 9:00 gives 3h, so the first alert is 1 day 3h
                    // out, at noon tomorrow; at 12:xx the offset is 0.
                    diff = System.TimeSpan.FromHours(12 - now.TimeOfDay.Hours);
                    Assets.SimpleAndroidNotifications.NotificationManager.SendWithAppIcon(TimeSpan.FromDays(1) + diff, "The Glorious Resolve : Journey to Peace", "Show no mercy, eliminate the terrorists", Color.green, Assets.SimpleAndroidNotifications.NotificationIcon.Heart);
                    Assets.SimpleAndroidNotifications.NotificationManager.SendWithAppIcon(TimeSpan.FromDays(3) + diff, "The Glorious Resolve : Journey to Peace", "Do you have what it takes?", Color.green, Assets.SimpleAndroidNotifications.NotificationIcon.Heart);
                    Assets.SimpleAndroidNotifications.NotificationManager.SendWithAppIcon(TimeSpan.FromDays(7) + diff, "The Glorious Resolve : Journey to Peace", "Do you have what it takes?", Color.green, Assets.SimpleAndroidNotifications.NotificationIcon.Heart);
                }
                else if (now.TimeOfDay.Hours > 12)
                {
                    // Offset to the next day's noon, e.g. 15:00 gives 21h, so the first alert is
                    // 45h out, at noon two days later.
                    diff = System.TimeSpan.FromHours(36 - now.TimeOfDay.Hours);
                    Assets.SimpleAndroidNotifications.NotificationManager.SendWithAppIcon(TimeSpan.FromDays(1) + diff, "The Glorious Resolve : Journey to Peace", "Show no mercy, eliminate the terrorists", Color.green, Assets.SimpleAndroidNotifications.NotificationIcon.Heart);
                    Assets.SimpleAndroidNotifications.NotificationManager.SendWithAppIcon(TimeSpan.FromDays(3) + diff, "The Glorious Resolve : Journey to Peace", "Do you have what it takes?", Color.green, Assets.SimpleAndroidNotifications.NotificationIcon.Heart);
                    Assets.SimpleAndroidNotifications.NotificationManager.SendWithAppIcon(TimeSpan.FromDays(7) + diff, "The Glorious Resolve : Journey to Peace", "Do you have what it takes?", Color.green, Assets.SimpleAndroidNotifications.NotificationIcon.Heart);
                }

                isCancelled = true;
            }
        }
    }
}
