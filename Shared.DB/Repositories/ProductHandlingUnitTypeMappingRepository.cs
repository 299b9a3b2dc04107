/*
 * Mapping repository that turns a product filter into a predicate for the base GetAllAsync. A null
 * filter or null ProductId keeps mappings of every product, and includeDeleted is passed straight
 * through.
 */
using Shared.Data.DbContexts;
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class ProductHandlingUnitTypeMappingRepository : BaseEntityRepository<ProductHandlingUnitTypeMapping>,
    IProductHandlingUnitTypeMappingRepository
{
    public ProductHandlingUnitTypeMappingRepository(AppDbContext dbContext) : base(dbContext)
    {
    }

    public Task<List<ProductHandlingUnitTypeMapping>> GetAllAsync(ProductHandlingUnitTypeMappingFilter? filter,
        string[]? includes, bool includeDeleted) =>
        GetAllAsync(mapping => filter == null || filter.ProductId == null || mapping.ProductId == filter.ProductId,
            includes, includeDeleted);
}
