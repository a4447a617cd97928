// Stand-in for GALREVAN's notification service client: writes each notification to the console.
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
    Console.WriteLine($"notification [{model.Module}] {model.ObjectCode} to {string.Join(", ", model.Receivers)}: {model.Title}");
    return Task.CompletedTask;
  }
}
