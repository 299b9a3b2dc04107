/*
 * Generic data access for one entity type. It offers queries by optional predicate with string
 * include paths, with soft-deleted rows left out unless includeDeleted is true. It also has sync
 * helpers for the latest update stamp and for rows changed since a time, plus add and update.
 */
using System.Linq.Expressions;

namespace Shared.DB.Interfaces;

public interface IBaseEntityRepository<T>
{
    Task<List<T>> GetAllAsync(Expression<Func<T, bool>>? predicate = null, string[]? includes = null,
        bool includeDeleted = false);
    Task<T?> FindByIdAsync(Guid id, string[]? includes = null);
    Task<DateTime?> GetLastUpdatedAtAsync(Expression<Func<T, bool>>? predicate = null, bool includeDeleted = false);
    Task<List<T>> GetUpdatedSinceAsync(DateTime dateTime, Expression<Func<T, bool>>? predicate = null,
        string[]? includes = null, bool includeDeleted = false);
    Task<T> AddAsync(T entity);
    Task<T> UpdateAsync(T entity);
}
