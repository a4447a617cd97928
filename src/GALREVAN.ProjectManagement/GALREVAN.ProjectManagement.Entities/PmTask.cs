/*
 * Task row; the tests fill ManagementObj with manager ids as Guid strings.
 */
namespace GALREVAN.ProjectManagement.Entities;

public class PmTask : PmBaseEntity
{
  public string[] ManagementObj { get; set; }
}
