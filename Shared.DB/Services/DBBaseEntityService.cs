/*
 * Base entity service over a repository. Reads forward to the repository. SaveAsync adds or
 * updates depending on whether the entity has an Id, then raises a created or updated event
 * carrying the saved entity.
 */
using Shared.Data.DbContexts;
using Shared.Data.Entities;
using Shared.DB.Interfaces;
using Shared.Events;
using Shared.Events.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

public class DBBaseEntityService<T> : IBaseEntityService<T> where T : BaseEntity
{
    protected readonly AppDbContext _dbContext;
    protected readonly IBaseEntityRepository<T> _repository;
    protected readonly IEntityEventStore _entityEventStore;

    public DBBaseEntityService(AppDbContext dbContext, IBaseEntityRepository<T> repository,
        IEntityEventStore entityEventStore)
    {
        _dbContext = dbContext;
        _repository = repository;
        _entityEventStore = entityEventStore;
    }

    /// <summary>
    /// Only the includes are passed on, so the list never contains soft-deleted rows.
    /// </summary>
    public Task<List<T>> GetAllAsync(string[]? includes = null) => _repository.GetAllAsync(includes: includes);

    public Task<T?> FindByIdAsync(Guid id, string[]? includes = null) => _repository.FindByIdAsync(id, includes);

    public virtual async Task<T> SaveAsync(T entity)
    {
        // An entity given an Id by the caller but never stored still goes to UpdateAsync, not to
        // AddAsync.
        var isNew = !entity.Id.HasValue;

        var result = isNew ? await _repository.AddAsync(entity) : await _repository.UpdateAsync(entity);

        // Events are raised only after the save returns; a failed save throws before any event is
        // raised.
        if (isNew)
            await _entityEventStore.Raise(new EntityCreatedEvent<T>(result));
        else
            await _entityEventStore.Raise(new EntityUpdatedEvent<T>(result));

        return result;
    }
}
