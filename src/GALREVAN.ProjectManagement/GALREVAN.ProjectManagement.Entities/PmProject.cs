namespace GALREVAN.ProjectManagement.Entities;

public class PmProject : PmBaseEntity
{
  /// <summary>
  /// Id của những người quản lý
  /// </summary>
  public string[] ManagementObj { get; set; }
}
