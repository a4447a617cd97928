// Stand-in for GALREVAN's notification service models.
namespace GALREVAN.NotificationService.Models;

public class NotificationsRequestModel
{
  public string Icon { get; set; }

  public Guid ObjectId { get; set; }

  public string ObjectCode { get; set; }

  public string Module { get; set; }

  public Guid ApplicationId { get; set; }

  public string Title { get; set; }

  public List<Guid> Receivers { get; set; }
}
