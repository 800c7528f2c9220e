using UnityEngine;
using System;
using System.Collections.Generic;

// Pools the local notifications of the timers running while the game is open and hands them to the
// device when the game is left (kept in PlayerPrefs, where the next start clears them).
public class BGNotificationPooler : MonoBehaviour
{
    public enum NotificationEvent { BUILDING_COMPLETED, GATHER_EGG, GATHER_COW, GATHER_GOAT, GATHER_MAMMONTH, GATHER_PLANT, MEET_COMPLETED, ORDERS_COMPLETED }

    const string PREFS_KEY = "BGNotifications";

    // pooled by key: one per event, or one per building for AddMultipleNotification
    private Dictionary<string, KeyValuePair<NotificationEvent, DateTime>> notifications;

    public static BGNotificationPooler get
    {
        get { return Singleton<BGNotificationPooler>.Instance; }
    }

    public void Init()
    {
        notifications = new Dictionary<string, KeyValuePair<NotificationEvent, DateTime>>();
    }

    public void AddNotification(NotificationEvent ev, TimeAction ta)
    {
        AddMultipleNotification(ev.ToString(), ev, ta);
    }

    // the latest end wins, so one notification tells that everything of its kind is ready
    public void AddMultipleNotification(string uid, NotificationEvent ev, TimeAction ta)
    {
        DateTime fireTime = DateTime.Now + ta.RemainingTime;
        KeyValuePair<NotificationEvent, DateTime> pooled;
        if (!notifications.TryGetValue(uid, out pooled) || pooled.Value < fireTime)
        {
            notifications[uid] = new KeyValuePair<NotificationEvent, DateTime>(ev, fireTime);
        }
    }

    public void ActivateNotifications()
    {
        List<string> scheduled = new List<string>();
        foreach (KeyValuePair<string, KeyValuePair<NotificationEvent, DateTime>> item in notifications)
        {
            if (item.Value.Value > DateTime.Now)
            {
                scheduled.Add(item.Value.Value.Ticks + ";" + item.Value.Key + ";" + item.Key);
                Debug.Log("Notification " + item.Value.Key + " (" + item.Key + ") at " + item.Value.Value);
            }
        }
        PlayerPrefs.SetString(PREFS_KEY, string.Join("\n", scheduled.ToArray()));
        PlayerPrefs.Save();
    }

    public void DeactivateNotifications()
    {
        PlayerPrefs.DeleteKey(PREFS_KEY);
        notifications.Clear();
    }
}
