/*
 * Each test seeds rows under its own application id through the host's ProjectManagementDbContext,
 * saves comments, and checks the notifications the interceptors sent, or the Hangfire job counts.
 * SaveComment returns only once the queue has drained, so the static list and the counts are final
 * when read.
 */
using Hangfire;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using GALREVAN.Communication.Entities;
using GALREVAN.Framework.Business;
using GALREVAN.NotificationService.Client;
using GALREVAN.NotificationService.Models;
using GALREVAN.ProjectManagement.Business;
using GALREVAN.ProjectManagement.Entities;
using Xunit;

namespace GALREVAN.ProjectManagement.CommentBusiness.Tests;

// Runs the example's host; records what the notification server would get.
public class CommentInterceptorTests : INotificationClient
{
  /// <summary>
  /// Cleared per test; locked because Hangfire workers add to it from their own threads.
  /// </summary>
  private static readonly List<NotificationsRequestModel> _sent = new();

  private static bool _throws;

  /// <summary>
  /// Built and started once, on first use of the class, and kept for every test.
  /// </summary>
  private static readonly IServiceProvider _services = StartHost();

  /// <summary>
  /// Fresh per test, so rows seeded by other tests stay out of reach.
  /// </summary>
  private readonly Guid _applicationId = Guid.NewGuid();

  public CommentInterceptorTests()
  {
    _sent.Clear();
  }

  private static IServiceProvider StartHost()
  {
    var builder = CommentServiceHost.CreateBuilder();
    // Registered after the example's services; the container resolves the last registration, so
    // this instance is the client used.
    builder.Services.AddSingleton<INotificationClient>(new CommentInterceptorTests());
    var host = builder.Build();
    host.Start();
    return host.Services;
  }

  Task INotificationClient.SaveAsync(Guid applicationId, NotificationsRequestModel model)
  {
    lock (_sent)
    {
      _sent.Add(_throws ? throw new InvalidOperationException() : model);
    }
    return Task.CompletedTask;
  }

  private PmBaseEntity Seed(PmBaseEntity entity)
  {
    (entity.Id, entity.ApplicationId, entity.Code, entity.Name) = (Guid.NewGuid(), _applicationId, "CV-1", "Thiết kế");
    _services.CreateScope().ServiceProvider.GetRequiredService<ProjectManagementDbContext>().Add(entity).Context.SaveChanges();
    return entity;
  }

  private Task SaveComment(Guid applicationId, string objectType, Guid objectId, string message)
  {
    return CommentServiceHost.SaveAsync(_services, applicationId,
        new CommentEntity { ObjectType = objectType, ObjectId = objectId, Message = message }, new RequestUser { FullName = "An" });
  }

  [Theory]
  [InlineData(nameof(PmTask), "task", "công việc")]
  [InlineData(nameof(PmProject), "project", "dự án")]
  public async Task NotifiesTheManagersAndTheTaggedUsers(string objectType, string module, string moduleTitle)
  {
    Guid[] managers = [Guid.NewGuid(), Guid.NewGuid()], tagged = [Guid.NewGuid(), Guid.NewGuid()];
    var ids = managers.Select(m => m.ToString()).ToArray();
    var entity = Seed(objectType == nameof(PmTask) ? new PmTask { ManagementObj = ids } : new PmProject { ManagementObj = ids });

    // Two mention spans, then data-id="x", which is no Guid; only the two Guids are expected as
    // tagged receivers.
    await SaveComment(_applicationId, objectType, entity.Id, string.Join(" và ", tagged.Select(id =>
        $"<span class=\"mention\" data-id=\"{id}\" data-value=\"Bob\">@Bob</span>")) + " data-id=\"x\"");

    // ToDictionary throws if two notifications share a title.
    var sent = _sent.ToDictionary(n => n.Title);
    Assert.Equal(managers, sent[$"An đã thêm một bình luận cho {moduleTitle} \"Thiết kế\""].Receivers);
    Assert.Equal(tagged, sent[$"An đã nhắc tới bạn trong một bình luận của {moduleTitle} \"Thiết kế\""].Receivers);
    Assert.All(sent.Values, n => Assert.Equal((module, entity.Id, "CV-1"), (n.Module, n.ObjectId, n.ObjectCode)));
    Assert.Equal(2, sent.Count);
  }

  [Fact]
  public async Task ErrorPathsSendNothingAndLeaveTheJobsSucceeded()
  {
    var managed = Seed(new PmTask { ManagementObj = [Guid.NewGuid().ToString()] });
    var unmanaged = Seed(new PmTask { ManagementObj = [] });
    var tag = $"data-id=\"{Guid.NewGuid()}\"";
    // Read first, since the static storage keeps counts from earlier tests.
    var succeeded = JobStorage.Current.GetMonitoringApi().GetStatistics().Succeeded;

    // Each of these three is expected to send nothing: an unknown application id, a task without
    // managers or mentions, and an unknown object type.
    await SaveComment(Guid.NewGuid(), nameof(PmTask), managed.Id, tag);
    await SaveComment(_applicationId, nameof(PmTask), unmanaged.Id, "ok");
    await SaveComment(_applicationId, "Document", managed.Id, tag);
    Assert.Empty(_sent);

    _throws = true;
    await SaveComment(_applicationId, nameof(PmTask), managed.Id, "ok");
    _throws = false;
    // Two succeeded jobs per save, 4 × 2 = 8, the throwing save included.
    Assert.Equal(succeeded + 8, JobStorage.Current.GetMonitoringApi().GetStatistics().Succeeded);
  }
}
