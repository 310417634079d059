using System.Runtime.CompilerServices;

// The service's tests reach its internal job host (NotificationThreads).
[assembly: InternalsVisibleTo("Notification.Tests")]
