// Stand-in for GALREVAN's notification service client; prints each notification.
using GALREVAN.NotificationService.Models;

namespace GALREVAN.NotificationService.Client;

public interface INotificationClient
{
  Task SaveAsync(Guid applicationId, NotificationsRequestModel model);
}

public class NotificationClient : INotificationClient
{
  public Task SaveAsync(Guid applicationId, NotificationsRequestModel model)
  {
    Console.WriteLine($"[{model.Module}] {model.ObjectCode} to {string.Join(", ", model.Receivers)}: {model.Title}");
    return Task.CompletedTask;
  }
}
