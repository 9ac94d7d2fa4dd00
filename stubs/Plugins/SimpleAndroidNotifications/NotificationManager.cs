// Stand-in for Simple Android Notifications (Assets.SimpleAndroidNotifications): keeps the pending notifications as the phone would.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { Bell, Clock, Event, Heart, Message, Star }

    public static class NotificationManager
    {
        public class Pending
        {
            public int id;
            public DateTime time;
            public string title, message;
        }

        public static readonly List<Pending> pending = new List<Pending>();
        static int nextId = 1;

        /// <summary>
        /// The icon and icon colour arguments are ignored in this stub, while the plugin uses them
        /// for the notification's small icon.
        /// </summary>
        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon = NotificationIcon.Bell)
        {
            var n = new Pending { id = nextId++, time = DateTime.Now + delay, title = title, message = message };
            pending.Add(n);
            StandIn.Record($"notification scheduled for {n.time:yyyy-MM-dd HH:mm}: {title}: {message}");
            return n.id;
        }

        public static void CancelAll()
        {
            if (pending.Count > 0) StandIn.Record("notifications cancelled: " + pending.Count);
            pending.Clear();
        }
    }
}
