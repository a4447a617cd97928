// Stand-in for GALREVAN's comment service.
using GALREVAN.Communication.Entities;
using GALREVAN.Framework.Business;

namespace GALREVAN.CommentService.Business.Interceptors;

public interface ICommentAfterSavedInterceptor
{
  int Order { get; }

  Task Intercept(Guid applicationId, CommentEntity comment, RequestUser actor);
}
