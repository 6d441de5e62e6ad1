// Stands in for the Simple Android Notifications plugin's NotificationIcon: the small icons a notification can
// show (the scripts use Heart).
namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon
    {
        Heart
    }
}
