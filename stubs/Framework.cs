// Stand-in for GALREVAN's framework.
using Hangfire.Common;

namespace GALREVAN.Framework.Business
{
  public class RequestUser
  {
    public string FullName { get; set; }
  }

  public enum ActionInterceptorOrder
  {
    NotificationMemberPmComment,
    NotificationTagPmComment
  }
}

namespace GALREVAN.Framework.Common
{
  public static class Utils
  {
    public static bool IsGuid(string value) => Guid.TryParse(value, out _);
  }
}

namespace GALREVAN.Framework.Hangfire
{
  public class DisableMultipleQueuedItemsFilter : JobFilterAttribute
  {
  }
}
