/*
 * Fields shared by projects and tasks; lookups match ApplicationId together with Id.
 */
namespace GALREVAN.ProjectManagement.Entities;

public abstract class PmBaseEntity
{
  public Guid Id { get; set; }

  public Guid ApplicationId { get; set; }

  public string Code { get; set; }

  public string Name { get; set; }
}
