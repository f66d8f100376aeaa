/*
 * Schedules and cancels Android local notifications by calling static methods on a Java receiver
 * class through AndroidJavaObject. instance is set in Start.
 */
using UnityEngine;

public class LocalNotification : MonoBehaviour
{
    public static LocalNotification instance;

    public string gameName;
    public string descriptionText; 

    private void Start()
    {
        instance = this; 
        // A value of -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen on.
        Screen.sleepTimeout = -1;
    }

    /// <summary>
    /// Schedules the notification with the given ID, delay, title and description. It then also
    /// schedules setNotificationWithThreeDayRepetition using the gameName and descriptionText
    /// fields.
    /// </summary>
    public void SetNotification(int ID, string title, string description, int delayInMinutes)
    {
        AndroidJavaObject notificationReceiver = new AndroidJavaObject("com.myawesomenotifications.AlarmReceiver");
        notificationReceiver.CallStatic("setNotification", ID, title, description, delayInMinutes);

        notificationReceiver = new AndroidJavaObject("com.myawesomenotifications.AlarmReceiver");
        notificationReceiver.CallStatic("setNotificationWithThreeDayRepetition", gameName, descriptionText);
    }

    public void CancelNotifications(int ID)
    {
        AndroidJavaObject notificationReceiver = new AndroidJavaObject("com.myawesomenotifications.AlarmReceiver");
        // Cancels the notification with this ID and then clears the badge.
        notificationReceiver.CallStatic("CancelNotification", ID);
        notificationReceiver.CallStatic("cancelBadge");
    }
}
