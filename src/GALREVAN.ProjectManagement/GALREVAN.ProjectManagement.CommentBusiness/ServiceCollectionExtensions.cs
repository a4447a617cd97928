using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using GALREVAN.CommentService.Business;
using CommunicationServiceCollectionExtensions = GALREVAN.Communication.Business.ServiceCollectionExtensions;

namespace GALREVAN.ProjectManagement.CommentBusiness
{
  public static class ServiceCollectionExtensions
  {
    public static IServiceCollection RegisterPmCommunicationServiceComponents(
        this IServiceCollection services, IConfiguration configuration)
    {
      CommunicationServiceCollectionExtensions.RegisterCommunicationServiceComponents(services, configuration);

      return services;
    }
  }
}
