// Stand-in for GALREVAN's communication service registration.
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using GALREVAN.NotificationService.Client;

namespace GALREVAN.Communication.Business;

public static class ServiceCollectionExtensions
{
  public static IServiceCollection RegisterCommunicationServiceComponents(
      IServiceCollection services, IConfiguration configuration)
  {
    return services.AddSingleton<INotificationClient, NotificationClient>();
  }
}
