/*
 * Saves and queries Lot entities through a lot repository, on top of a generic entity service
 * base. The read methods pass their filters, includes and deleted-record flags straight to the
 * repository. SaveAsync chooses between create and update from whether the lot already has an Id.
 * It delegates the write to _saveAsync, which does the write inside a database transaction. It
 * raises a created or updated event on the shared event store only after that transaction commits.
 */
using Microsoft.EntityFrameworkCore;
using Shared.Data.DbContexts;
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.DB.Interfaces;
using Shared.Events;
using Shared.Events.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

public class DBLotService : DBBaseEntityService<Lot>, ILotService
{
    private readonly ILotRepository _lotRepository;

    public DBLotService(AppDbContext dbContext, ILotRepository lotRepository, IEntityEventStore entityEventStore) :
        base(dbContext, lotRepository, entityEventStore)
    {
        _lotRepository = lotRepository;
    }

    public async Task<List<Lot>> GetAllAsync(LotFilter? filter = null, string[]? includes = null)
    {
        return await _lotRepository.GetAllAsync(filter, includes);
    }

    public async Task<DateTime?> GetLastUpdatedAtAsync(LotFilter? filter = null, bool includeDeleted = false)
    {
        return await _lotRepository.GetLastUpdatedAtAsync(filter, includeDeleted);
    }

    public async Task<List<Lot>> GetUpdatedSinceAsync(DateTime dateTime, LotFilter? filter = null,
        string[]? includes = null, bool includeDeleted = false)
    {
        return await _lotRepository.GetUpdatedSinceAsync(dateTime, filter, includes, includeDeleted);
    }

    public override async Task<Lot> SaveAsync(Lot lot)
    {
        // Captured before the write, so that a lot with no Id yet is reported through
        // EntityCreatedEvent rather than EntityUpdatedEvent.
        var isNew = !lot.Id.HasValue;

        var result = await _saveAsync(lot);

        if (isNew)
            await _entityEventStore.Raise(new EntityCreatedEvent<Lot>(result));
        else
            await _entityEventStore.Raise(new EntityUpdatedEvent<Lot>(result));

        return result;
    }

    /// <summary>
    /// Mutates the caller's lot. Each loaded navigation object is replaced by its key, and the
    /// navigation is left null, so only the foreign keys are written. These changes stay in place
    /// even if the save later fails.
    /// </summary>
    private async Task<Lot> _saveAsync(Lot lot)
    {
        if (lot.EggProductionSystem != null)
        {
            lot.EggProductionSystemId = lot.EggProductionSystem.Id;
            lot.EggProductionSystem = null;
        }

        if (lot.PackingCenterLocation != null)
        {
            lot.PackingCenterLocationId = lot.PackingCenterLocation.Id;
            lot.PackingCenterLocation = null;
        }

        if (lot.LotType != null)
        {
            lot.LotTypeId = lot.LotType.Id;
            lot.LotType = null;
        }

        if (lot.Product != null)
        {
            lot.ProductId = lot.Product.Id;
            lot.Product = null;
        }

        if (lot.Series != null)
        {
            lot.SeriesId = lot.Series.Id;
            lot.Series = null;
        }

        if (lot.TradeLot != null)
        {
            lot.TradeLotId = lot.TradeLot.Id;
            lot.TradeLot = null;
        }

        // The add or update runs in its own transaction. If it throws, the transaction is rolled
        // back and the exception is rethrown, so SaveAsync raises no event.
        using var transaction = await _dbContext.Database.BeginTransactionAsync();
        try
        {
            if (!lot.Id.HasValue)
                lot = await _lotRepository.AddAsync(lot);
            else
                lot = await _lotRepository.UpdateAsync(lot);

            await transaction.CommitAsync();
            return lot;
        }
        catch
        {
            await transaction.RollbackAsync();
            throw;
        }
    }
}
