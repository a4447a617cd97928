// Stand-in for GALREVAN's communication entities.
namespace GALREVAN.Communication.Entities;

public class CommentEntity
{
  public Guid ObjectId { get; set; }

  public string ObjectType { get; set; }

  public string Message { get; set; }
}
