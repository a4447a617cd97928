/*
 * Finds one task by application id and id; TaskRepository implements it.
 */
using GALREVAN.ProjectManagement.Entities;

namespace GALREVAN.ProjectManagement.Business;

public interface ITaskRepository
{
  Task<PmTask> FindAsync(Guid applicationId, Guid id);
}
