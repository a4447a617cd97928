// The comment service's part, after it saves a comment. Arguments:
// <application id> <PmTask|PmProject> <object id> <message> <actor's full name>
using Hangfire;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using GALREVAN.CommentService.Business.Interceptors;
using GALREVAN.Communication.Entities;
using GALREVAN.Framework.Business;
using GALREVAN.ProjectManagement.CommentBusiness;

using var host = CommentServiceHost.CreateBuilder().Build();
// Starts the Hangfire server; SaveAsync's wait for an empty queue never ends without it.
await host.StartAsync();
// Needs five arguments; the first and third must parse as Guids.
await CommentServiceHost.SaveAsync(host.Services, Guid.Parse(args[0]),
    new CommentEntity { ObjectType = args[1], ObjectId = Guid.Parse(args[2]), Message = args[3] },
    new RequestUser { FullName = args[4] });
await host.StopAsync();

public static class CommentServiceHost
{
  /// <summary>
  /// Returned unbuilt so callers, like the tests, can add services before Build.
  /// </summary>
  public static HostApplicationBuilder CreateBuilder()
  {
    var builder = Host.CreateApplicationBuilder();
    builder.Logging.SetMinimumLevel(LogLevel.Warning);
    builder.Services.AddHangfire(configuration => configuration.UseInMemoryStorage());
    builder.Services.AddHangfireServer();
    builder.Services.RegisterPmCommunicationServiceComponents(builder.Configuration);
    return builder;
  }

  public static async Task SaveAsync(IServiceProvider services, Guid applicationId, CommentEntity comment, RequestUser actor)
  {
    using var scope = services.CreateScope();
    // Awaited one by one in ascending Order; an exception stops the rest and skips the wait.
    foreach (var interceptor in scope.ServiceProvider.GetServices<ICommentAfterSavedInterceptor>().OrderBy(i => i.Order))
    {
      await interceptor.Intercept(applicationId, comment, actor);
    }
    var monitoring = JobStorage.Current.GetMonitoringApi();
    // Polls every 50 ms until the storage holds no enqueued or processing job from any caller,
    // e.g. 1 + 1 = 2 keeps waiting; scheduled jobs count in neither.
    while (monitoring.GetStatistics() is var statistics && statistics.Enqueued + statistics.Processing > 0)
    {
      await Task.Delay(50);
    }
  }
}
