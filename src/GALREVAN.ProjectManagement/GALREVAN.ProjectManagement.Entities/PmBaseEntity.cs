namespace GALREVAN.ProjectManagement.Entities;

public abstract class PmBaseEntity
{
  public Guid Id { get; set; }

  public string Code { get; set; }

  public string Name { get; set; }
}
