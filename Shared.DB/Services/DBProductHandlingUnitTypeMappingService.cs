/*
 * Gives read access to ProductHandlingUnitTypeMapping records on top of the generic entity service
 * base, which receives the same repository and event store. The repository is also kept in a typed
 * field so that its filter-aware query can be called.
 */
using Shared.Data.DbContexts;
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.DB.Interfaces;
using Shared.Events.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

public class DBProductHandlingUnitTypeMappingService :
    DBBaseEntityService<ProductHandlingUnitTypeMapping>, IProductHandlingUnitTypeMappingService
{
    private readonly IProductHandlingUnitTypeMappingRepository _productHandlingUnitTypeMappingRepository;

    public DBProductHandlingUnitTypeMappingService(AppDbContext dbContext,
        IProductHandlingUnitTypeMappingRepository repository, IEntityEventStore entityEventStore) :
        base(dbContext, repository, entityEventStore)
    {
        _productHandlingUnitTypeMappingRepository = repository;
    }

    /// <summary>
    /// Passes the filter, includes and includeDeleted straight to the repository. Records marked
    /// deleted are left out unless includeDeleted is true.
    /// </summary>
    public async Task<List<ProductHandlingUnitTypeMapping>> GetAllAsync(
        ProductHandlingUnitTypeMappingFilter? filter = null, string[]? includes = null,
        bool includeDeleted = false)
    {
        return await _productHandlingUnitTypeMappingRepository.GetAllAsync(filter, includes,
            includeDeleted);
    }
}
