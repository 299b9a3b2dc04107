/*
 * Lot repository overloads that take a LotFilter in place of a predicate; a null filter matches
 * every lot.
 */
using Shared.Data.Entities;
using Shared.Data.Filters;

namespace Shared.DB.Interfaces;

public interface ILotRepository : IBaseEntityRepository<Lot>
{
    Task<List<Lot>> GetAllAsync(LotFilter? filter, string[]? includes);
    Task<DateTime?> GetLastUpdatedAtAsync(LotFilter? filter, bool includeDeleted);
    Task<List<Lot>> GetUpdatedSinceAsync(DateTime dateTime, LotFilter? filter, string[]? includes,
        bool includeDeleted);
}
