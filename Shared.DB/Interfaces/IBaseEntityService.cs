/*
 * Service contract per entity type: list, find by Id, and save as add or update.
 */
namespace Shared.Interfaces;

public interface IBaseEntityService<T>
{
    Task<List<T>> GetAllAsync(string[]? includes = null);
    Task<T?> FindByIdAsync(Guid id, string[]? includes = null);
    Task<T> SaveAsync(T entity);
}
