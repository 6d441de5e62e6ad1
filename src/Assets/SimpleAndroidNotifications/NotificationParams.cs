/*
 * Plain data for one notification: an id, a delay, text, icon choices and sound, vibration and
 * light flags, which all default to on.
 */
using System;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public class NotificationParams
    {
        public int Id;
        public TimeSpan Delay;

        public string Title;
        public string Message;
        public string Ticker;

        public NotificationIcon SmallIcon;
        public Color SmallIconColor;
        public string LargeIcon;
        public bool Sound = true;
        public bool Vibrate = true;
        public bool Light = true;
    }
}
