/*
 * The background job collects user ids from `data-id=` tokens in the comment text and loads the
 * task or project to get its name. It then sends a mention notification to those ids through the
 * base class.
 */
using Hangfire;
using Microsoft.Extensions.Configuration;
using GALREVAN.CommentService.Business.Interceptors;
using GALREVAN.ProjectManagement.Business;
using GALREVAN.ProjectManagement.Entities;
using GALREVAN.NotificationService.Client;
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Hangfire;
using GALREVAN.Communication.Entities;

namespace GALREVAN.ProjectManagement.CommentBusiness.Interceptors;

public class SendNotificationToTagUsersAfterSaveCommentInterceptor : BaseAfterCommentSavedInterceptor, ICommentAfterSavedInterceptor
{
  private readonly IProjectRepository _projectRepository;

  private readonly INotificationClient _notificationClient;

  private readonly ITaskRepository _taskRepository;

  public SendNotificationToTagUsersAfterSaveCommentInterceptor(IProjectRepository projectRepository,
      ITaskRepository taskRepository, INotificationClient notificationClient) : base(projectRepository
     , taskRepository, notificationClient)
  {
    _projectRepository = projectRepository;
    _taskRepository = taskRepository;
    _notificationClient = notificationClient;
  }

  public override int Order => (int)ActionInterceptorOrder.NotificationTagPmComment;

  [DisableMultipleQueuedItemsFilter]
  public override async Task InterceptJob(Guid applicationId, CommentEntity comment, RequestUser actor)
  {
    // Tokens are split on single spaces, and only a token that begins exactly with "data-id="
    // counts.
    var items = comment.Message.Split(' ');
    List<string> recievers = new List<string>();
    foreach (var item in items)
    {
      if (item.StartsWith("data-id="))
      {
        // This takes the text after the first '=' and up to any second '=', then turns quotes into
        // spaces and trims. For example, data-id="abc" becomes abc.
        var val = item.Split('=')[1].Replace('"', ' ').Trim();
        if (!string.IsNullOrWhiteSpace(val))
        {
          // Ids are not deduplicated, so an id mentioned twice appears twice in the receiver list.
          recievers.Add(val);
        }
      }
    }
    string module = string.Empty;
    string moduleTitle = string.Empty;
    PmBaseEntity entity = null;
    // entity stays null for other object types or when the lookup finds nothing.
    if (comment.ObjectId != Guid.Empty && comment.ObjectType == nameof(PmTask))
    {
      entity = await _taskRepository.FindAsync(applicationId, comment.ObjectId);
      module = "task";
      moduleTitle = "công việc";
    }
    else if (comment.ObjectId != Guid.Empty && comment.ObjectType == nameof(PmProject))
    {
      entity = await _projectRepository.FindAsync(applicationId, comment.ObjectId);
      module = "project";
      moduleTitle = "dự án";
    }
    // The null-conditional operator keeps this from throwing when entity is null. The message is
    // then sent nowhere, because CreateNotification requires an entity.
    var msg = $"{actor.FullName} đã nhắc tới bạn trong một bình luận của {moduleTitle} \"{entity?.Name}\"";
    await CreateNotification(applicationId, entity, recievers, module, msg);
  }
}
