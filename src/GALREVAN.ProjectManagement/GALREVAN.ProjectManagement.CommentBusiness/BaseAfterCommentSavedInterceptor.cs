/*
 * When a comment is saved, Intercept queues InterceptJob as a Hangfire background job and returns
 * at once. Subclasses implement InterceptJob to find the commented task or project and its
 * receivers, then call CreateNotification. CreateNotification turns receiver strings into GUIDs
 * and sends one request through the notification client. Errors from sending are written to the
 * console and not rethrown.
 */
using Hangfire;
using GALREVAN.CommentService.Business.Interceptors;
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Common;
using GALREVAN.NotificationService.Client;
using GALREVAN.NotificationService.Models;
using GALREVAN.ProjectManagement.Business;
using GALREVAN.ProjectManagement.Entities;
using GALREVAN.Communication.Entities;

namespace GALREVAN.ProjectManagement.CommentBusiness;

public abstract class BaseAfterCommentSavedInterceptor : ICommentAfterSavedInterceptor
{
  private readonly IProjectRepository _projectRepository;

  private readonly INotificationClient _notificationClient;

  private readonly ITaskRepository _taskRepository;

  public BaseAfterCommentSavedInterceptor(IProjectRepository projectRepository,
      ITaskRepository taskRepository, INotificationClient notificationClient)
  {
    _projectRepository = projectRepository;
    _taskRepository = taskRepository;
    _notificationClient = notificationClient;
  }

  /// <summary>
  /// Getter-only with no initializer, so it is 0 unless a subclass overrides it.
  /// </summary>
  public virtual int Order { get; }

  public virtual Task Intercept(Guid applicationId, CommentEntity comment, RequestUser actor)
  {
    // Hangfire stores the expression's arguments with the job, so the comment and actor reach
    // InterceptJob as stored values rather than as the live request objects.
    BackgroundJob.Enqueue(() => InterceptJob(applicationId, comment, actor));
    return Task.CompletedTask;
  }

  /// <summary>
  /// Hàm xử lý bởi background job
  /// </summary>
  public abstract Task InterceptJob(Guid applicationId, CommentEntity comment, RequestUser actor);

  protected virtual async Task CreateNotification(Guid applicationId, PmBaseEntity entity,
      IEnumerable<string> recievers, string module, string msg)
  {
    // Nothing is sent if there is no message, no entity, or no receiver strings.
    if (!string.IsNullOrEmpty(msg) && entity != null && recievers != null && recievers.Any())
    {
      var model = new NotificationsRequestModel()
      {
        Icon = "",
        ObjectId = entity.Id,
        ObjectCode = entity.Code,
        Module = module,
        ApplicationId = applicationId,
        Title = msg
      };
      foreach (var item in recievers)
      {
        if (model.Receivers == null)
        {
          model.Receivers = new List<Guid>();
        }
        // Entries that are not GUIDs are skipped: ["<guid>", "bob"] yields one receiver. If every
        // entry is skipped, the request still goes out with an empty Receivers list.
        if (Utils.IsGuid(item))
        {
          model.Receivers.Add(Guid.Parse(item));
        }
      }
      // The exception is caught here, so a failed send does not fail the background job.
      try
      {
        await _notificationClient.SaveAsync(applicationId, model);
      }
      catch (Exception ex)
      {
        Console.WriteLine(ex.Message);
      }
    }
  }
}
