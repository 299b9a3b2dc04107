/*
 * Production state repository with only the base behaviour, registered as
 * IProductionStateRepository.
 */
using Shared.Data.DbContexts;
using Shared.Data.Entities;
using Shared.DB.Interfaces;

namespace Shared.DB.Repositories;

public class ProductionStateRepository : BaseEntityRepository<ProductionState>, IProductionStateRepository
{
    public ProductionStateRepository(AppDbContext dbContext) : base(dbContext)
    {
    }
}
