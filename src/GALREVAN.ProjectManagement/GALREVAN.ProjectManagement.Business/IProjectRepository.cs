/*
 * Finds one project by application id and id; ProjectRepository implements it.
 */
using GALREVAN.ProjectManagement.Entities;

namespace GALREVAN.ProjectManagement.Business;

public interface IProjectRepository
{
  Task<PmProject> FindAsync(Guid applicationId, Guid id);
}
