/*
 * Generic EF Core repository for BaseEntity types. Every read goes through Query, which applies
 * no-tracking, the include paths, the soft-delete filter and then the caller's predicate. AddAsync
 * and UpdateAsync share SaveAsync, which stamps UpdatedAt, tracks the entity with the given
 * context method and saves at once.
 */
using Microsoft.EntityFrameworkCore;
using Shared.Data.DbContexts;
using Shared.Data.Entities;
using Shared.DB.Interfaces;
using System.Linq.Expressions;

namespace Shared.DB.Repositories;

public class BaseEntityRepository<T> : IBaseEntityRepository<T> where T : BaseEntity
{
    private readonly AppDbContext _dbContext;

    public BaseEntityRepository(AppDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    private IQueryable<T> Query(Expression<Func<T, bool>>? predicate, string[]? includes, bool includeDeleted)
    {
        // No-tracking reads return detached entities, which callers can change and pass back to
        // UpdateAsync.
        var query = _dbContext.Set<T>().AsNoTracking();
        foreach (var include in includes ?? [])
            query = query.Include(include);
        if (!includeDeleted)
            query = query.Where(e => e.DeletedAt == null);
        return predicate == null ? query : query.Where(predicate);
    }

    public Task<List<T>> GetAllAsync(Expression<Func<T, bool>>? predicate = null, string[]? includes = null,
        bool includeDeleted = false) => Query(predicate, includes, includeDeleted).ToListAsync();

    /// <summary>
    /// Deleted rows are included here, so a soft-deleted entity can still be found by Id.
    /// </summary>
    public Task<T?> FindByIdAsync(Guid id, string[]? includes = null) =>
        Query(e => e.Id == id, includes, true).FirstOrDefaultAsync();

    /// <summary>
    /// MaxAsync over the nullable stamp gives null when no row matches.
    /// </summary>
    public Task<DateTime?> GetLastUpdatedAtAsync(Expression<Func<T, bool>>? predicate = null,
        bool includeDeleted = false) => Query(predicate, null, includeDeleted).MaxAsync(e => e.UpdatedAt);

    /// <summary>
    /// The comparison is strict: a row stamped exactly at dateTime, or with no stamp, is not
    /// returned.
    /// </summary>
    public Task<List<T>> GetUpdatedSinceAsync(DateTime dateTime, Expression<Func<T, bool>>? predicate = null,
        string[]? includes = null, bool includeDeleted = false) =>
        Query(predicate, includes, includeDeleted).Where(e => e.UpdatedAt > dateTime).ToListAsync();

    public Task<T> AddAsync(T entity) => SaveAsync(entity, _dbContext.Add);

    public Task<T> UpdateAsync(T entity) => SaveAsync(entity, _dbContext.Update);

    private async Task<T> SaveAsync(T entity, Func<T, object> track)
    {
        // The stamp is set before tracking so it is written in the same save. Any UpdatedAt from
        // the caller is overwritten. If SaveChangesAsync throws, the entity keeps the new stamp.
        entity.UpdatedAt = DateTime.UtcNow;
        track(entity);
        await _dbContext.SaveChangesAsync();
        // Clearing the tracker leaves nothing attached, so a later save of another instance with
        // the same key does not clash.
        _dbContext.ChangeTracker.Clear();
        return entity;
    }
}
