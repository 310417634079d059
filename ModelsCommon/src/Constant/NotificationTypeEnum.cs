/*
 * Notification types; the only one is Orientation (1).
 */
namespace Models.Common.Constant
{
    public enum NotificationTypeEnum
    {
        Orientation = 1
    }
}
