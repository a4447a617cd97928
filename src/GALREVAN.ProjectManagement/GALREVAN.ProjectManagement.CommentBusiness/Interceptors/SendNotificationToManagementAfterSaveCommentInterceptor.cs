/*
 * For a comment on a task or project, the background job loads that entity and notifies the users
 * in its ManagementObj list. The message is in Vietnamese and names the commenter and the entity.
 * The base class does the GUID conversion and the sending.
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

public class SendNotificationToManagementAfterSaveCommentInterceptor : BaseAfterCommentSavedInterceptor, ICommentAfterSavedInterceptor
{
  /// <summary>
  /// The base class keeps its fields private, so this class holds its own copies of the same
  /// injected services for its lookups.
  /// </summary>
  private readonly IProjectRepository _projectRepository;

  private readonly INotificationClient _notificationClient;

  private readonly ITaskRepository _taskRepository;

  public SendNotificationToManagementAfterSaveCommentInterceptor(IProjectRepository projectRepository,
      ITaskRepository taskRepository, INotificationClient notificationClient) : base(projectRepository
     , taskRepository, notificationClient)
  {
    _projectRepository = projectRepository;
    _taskRepository = taskRepository;
    _notificationClient = notificationClient;
  }

  /// <summary>
  /// The ActionInterceptorOrder enum value replaces the base default of 0.
  /// </summary>
  public override int Order => (int)ActionInterceptorOrder.NotificationMemberPmComment;

  [DisableMultipleQueuedItemsFilter]
  public override async Task InterceptJob(Guid applicationId, CommentEntity comment, RequestUser actor)
  {
    var module = string.Empty;
    var moduleTitle = string.Empty;
    var msg = string.Empty;

    PmBaseEntity entity = null;
    IEnumerable<string> recievers = null;

    // ObjectType is compared with the class names "PmTask" and "PmProject". Any other type, or an
    // empty ObjectId, leaves entity null, so CreateNotification sends nothing.
    if (comment.ObjectId != Guid.Empty && comment.ObjectType == nameof(PmTask))
    {
      var task = await _taskRepository.FindAsync(applicationId, comment.ObjectId);
      // A missing task, or one with no managers, leaves msg empty and entity null, which again
      // makes the final call a no-op.
      if (task != null && task.ManagementObj != null && task.ManagementObj.Any())
      {
        module = "task";
        moduleTitle = "công việc";
        msg = BuildMessageNotification(moduleTitle, task.Name, actor);
        entity = task;
        recievers = task.ManagementObj;
      }
    }
    else if (comment.ObjectId != Guid.Empty && comment.ObjectType == nameof(PmProject))
    {
      var project = await _projectRepository.FindAsync(applicationId, comment.ObjectId);
      if (project != null && project.ManagementObj != null && project.ManagementObj.Any())
      {
        module = "project";
        moduleTitle = "dự án";
        msg = BuildMessageNotification(moduleTitle, project.Name, actor);
        entity = project;
        recievers = project.ManagementObj;
      }
    }
    await CreateNotification(applicationId, entity, recievers, module, msg);
  }

  private string BuildMessageNotification(string moduleTitle, string entityName, RequestUser actor)
  {
    // For an actor named "An" commenting on task "Login", this gives: An đã thêm một bình luận cho
    // công việc "Login".
    return $"{actor.FullName} đã thêm một bình luận cho {moduleTitle} \"{entityName}\"";
  }
}
