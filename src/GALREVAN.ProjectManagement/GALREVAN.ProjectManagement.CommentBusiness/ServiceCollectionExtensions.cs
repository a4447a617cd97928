/*
 * One extension method registers the communication service's components and a ProjectManagement
 * DbContext backed by PostgreSQL through Npgsql. It also registers the task and project
 * repositories and both comment interceptors, all scoped per request.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.EntityFrameworkCore;
using GALREVAN.CommentService.Business;
using GALREVAN.CommentService.Business.Interceptors;
using GALREVAN.ProjectManagement.Business;
using GALREVAN.ProjectManagement.CommentBusiness.Interceptors;
using CommunicationServiceCollectionExtensions = GALREVAN.Communication.Business.ServiceCollectionExtensions;

namespace GALREVAN.ProjectManagement.CommentBusiness
{
  public static class ServiceCollectionExtensions
  {
    public static IServiceCollection RegisterPmCommunicationServiceComponents(
        this IServiceCollection services, IConfiguration configuration)
    {
      CommunicationServiceCollectionExtensions.RegisterCommunicationServiceComponents(services, configuration);
      services.AddDbContext<ProjectManagementDbContext>(options =>
          options.UseNpgsql(configuration.GetConnectionString("ProjectManagement")));
      services.AddScoped<IProjectRepository, ProjectRepository>();
      services.AddScoped<ITaskRepository, TaskRepository>();
      // Both interceptors are registered under the same interface, so resolving
      // IEnumerable<ICommentAfterSavedInterceptor> yields both. Resolving a single instance yields
      // only the last one registered.
      services.AddScoped<ICommentAfterSavedInterceptor, SendNotificationToManagementAfterSaveCommentInterceptor>();
      services.AddScoped<ICommentAfterSavedInterceptor, SendNotificationToTagUsersAfterSaveCommentInterceptor>();

      return services;
    }
  }
}
