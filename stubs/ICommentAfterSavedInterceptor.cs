// Stand-in for GALREVAN's comment service: its contract for what runs after it saves a comment.
using GALREVAN.Communication.Entities;
using GALREVAN.Framework.Business;

namespace GALREVAN.CommentService.Business.Interceptors;

public interface ICommentAfterSavedInterceptor
{
  int Order { get; }

  Task Intercept(Guid applicationId, CommentEntity comment, RequestUser actor);
}
