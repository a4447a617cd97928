/*
 * Entity Framework Core context for projects and tasks, and repositories finding one row by
 * application id and id; the concrete repositories' inherited FindAsync satisfies their
 * interfaces.
 */
using Microsoft.EntityFrameworkCore;
using GALREVAN.ProjectManagement.Entities;

namespace GALREVAN.ProjectManagement.Business;

public class ProjectManagementDbContext(DbContextOptions<ProjectManagementDbContext> options) : DbContext(options)
{
  public DbSet<PmProject> Projects { get; set; }

  public DbSet<PmTask> Tasks { get; set; }
}

public class BaseRepository<TEntity>(ProjectManagementDbContext context) where TEntity : PmBaseEntity
{
  public Task<TEntity> FindAsync(Guid applicationId, Guid id)
  {
    // Null when no row matches both ids, so another application's id finds nothing.
    return context.Set<TEntity>().FirstOrDefaultAsync(e => e.ApplicationId == applicationId && e.Id == id);
  }
}

public class ProjectRepository(ProjectManagementDbContext context) : BaseRepository<PmProject>(context), IProjectRepository;

public class TaskRepository(ProjectManagementDbContext context) : BaseRepository<PmTask>(context), ITaskRepository;
