/*
 * Lot repository that turns a LotFilter into a predicate and forwards to the base queries. The
 * filter-based GetAllAsync has no includeDeleted argument, so soft-deleted lots are always left
 * out on that path.
 */
using Shared.Data.DbContexts;
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.DB.Interfaces;
using System.Linq.Expressions;

namespace Shared.DB.Repositories;

public class LotRepository : BaseEntityRepository<Lot>, ILotRepository
{
    public LotRepository(AppDbContext dbContext) : base(dbContext)
    {
    }

    /// <summary>
    /// The filter is captured in the expression, so the null checks run inside the query. The
    /// filter {EggProductionSystemId = X} keeps only the lots of X; a null filter or a null Id
    /// keeps all lots.
    /// </summary>
    private static Expression<Func<Lot, bool>> ToPredicate(LotFilter? filter) => lot =>
        filter == null || filter.EggProductionSystemId == null || lot.EggProductionSystemId == filter.EggProductionSystemId;

    public Task<List<Lot>> GetAllAsync(LotFilter? filter, string[]? includes) =>
        GetAllAsync(ToPredicate(filter), includes);

    public Task<DateTime?> GetLastUpdatedAtAsync(LotFilter? filter, bool includeDeleted) =>
        GetLastUpdatedAtAsync(ToPredicate(filter), includeDeleted);

    public Task<List<Lot>> GetUpdatedSinceAsync(DateTime dateTime, LotFilter? filter, string[]? includes,
        bool includeDeleted) => GetUpdatedSinceAsync(dateTime, ToPredicate(filter), includes, includeDeleted);
}
