/*
 * Integration tests of the DB services through TestServices. They cover saving a lot with its
 * navigations and the events raised, lot filtering and sync queries around soft deletes, mapping
 * filtering by product, and updating a production state in place.
 */
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.Events;
using Shared.Events.Interfaces;
using Shared.Interfaces;
using static Shared.Tests.TestServices;

namespace Shared.Tests;

[Collection(nameof(TestServices))]
public class LotAndStateServiceTests
{
    [Fact]
    public async Task SaveLot_StoresNavigationIdsAndRaisesCreatedThenUpdated()
    {
        var lot = new Lot { EggProductionSystem = new(), PackingCenterLocation = new(), LotType = new(),
            Product = new(), Series = new(), TradeLot = new() };
        // The Ids are read after Start, so the test expects Start to store the related entities
        // with Ids.
        Start(lot.EggProductionSystem, lot.PackingCenterLocation, lot.LotType, lot.Product, lot.Series, lot.TradeLot);
        Guid?[] ids = [lot.EggProductionSystem.Id, lot.PackingCenterLocation.Id, lot.LotType.Id, lot.Product.Id,
            lot.Series.Id, lot.TradeLot.Id];
        var events = new List<EntityChangedEvent<Lot>>();
        // Registering for the base event type catches both created and updated events.
        Get<IEntityEventStore>().RegisterHandler<EntityChangedEvent<Lot>>(events.Add);
        var lotService = Get<ILotService>();

        // The first save has no Id, so it adds and raises Created; FindByIdAsync returns a fresh
        // untracked copy.
        var stored = await lotService.FindByIdAsync((await lotService.SaveAsync(lot)).Id!.Value);
        // The copy has an Id, so this save updates and raises Updated.
        await lotService.SaveAsync(stored!);

        Assert.Equal(ids, [stored!.EggProductionSystemId, stored.PackingCenterLocationId, stored.LotTypeId,
            stored.ProductId, stored.SeriesId, stored.TradeLotId]);
        Assert.Collection(events, e => Assert.IsType<EntityCreatedEvent<Lot>>(e), e => Assert.IsType<EntityUpdatedEvent<Lot>>(e));
    }

    [Fact]
    public async Task Lots_FilteredBySystemAndSyncedLeaveOutDeletedUnlessAsked()
    {
        // since is an hour ago. deleted is stamped an hour after now, old a day before since, and
        // bio belongs to another system.
        var (solo, since) = (new EggProductionSystem(), DateTime.UtcNow.AddHours(-1));
        var deleted = new Lot { Code = "deleted", EggProductionSystem = solo, UpdatedAt = since.AddHours(2), DeletedAt = since };
        Start(deleted, new Lot { Code = "old", EggProductionSystem = solo, UpdatedAt = since.AddDays(-1) },
            new Lot { Code = "bio", EggProductionSystem = new(), UpdatedAt = since.AddHours(1) });
        var lotService = Get<ILotService>();
        // Saving stamps recent with the current time, later than since. solo.Id is used directly,
        // so solo must already have an Id.
        var recent = await lotService.SaveAsync(new Lot { Code = "recent", EggProductionSystemId = solo.Id });
        var filter = new LotFilter { EggProductionSystemId = solo.Id };

        Assert.Equal(["old", "recent"], (await lotService.GetAllAsync(filter)).Select(l => l.Code).Order());
        // Only recent is both later than since and not deleted.
        Assert.Equal(["recent"], (await lotService.GetUpdatedSinceAsync(since, filter)).Select(l => l.Code));
        Assert.Equal(["deleted", "recent"],
            (await lotService.GetUpdatedSinceAsync(since, filter, includeDeleted: true)).Select(l => l.Code).Order());
        Assert.Equal(recent.UpdatedAt, await lotService.GetLastUpdatedAtAsync(filter));
        // With deleted rows included, deleted's stamp, an hour after now, is the latest; without
        // them, recent's stamp is.
        Assert.Equal(deleted.UpdatedAt, await lotService.GetLastUpdatedAtAsync(filter, includeDeleted: true));
    }

    [Fact]
    public async Task Mappings_FilteredByProductAndDeletedOnlyWhenAsked()
    {
        var eggs = new Product();
        Start(new ProductHandlingUnitTypeMapping { Product = eggs, HandlingUnitTypeCode = "PALETE" },
            new ProductHandlingUnitTypeMapping { Product = eggs, HandlingUnitTypeCode = "CAIXA", DeletedAt = DateTime.UtcNow },
            new ProductHandlingUnitTypeMapping { Product = new(), HandlingUnitTypeCode = "CONTENTOR" });
        var service = Get<IProductHandlingUnitTypeMappingService>();
        var filter = new ProductHandlingUnitTypeMappingFilter { ProductId = eggs.Id };

        // CAIXA is soft-deleted and CONTENTOR belongs to another product, so only PALETE remains.
        Assert.Equal(["PALETE"], (await service.GetAllAsync(filter)).Select(m => m.HandlingUnitTypeCode));
        Assert.Equal(["CAIXA", "PALETE"],
            (await service.GetAllAsync(filter, includeDeleted: true)).Select(m => m.HandlingUnitTypeCode).Order());
    }

    [Fact]
    public async Task ProductionStates_SavedAndReadBack()
    {
        Start();
        var service = Get<IProductionStateService>();

        var state = await service.SaveAsync(new ProductionState { Name = "Parado" });
        state.Name = "Em produção";
        // The instance now has an Id, so this save updates; the tracker was cleared, so the
        // instance can be attached again.
        await service.SaveAsync(state);

        // A single row with the new name shows that the second save updated the row instead of
        // inserting a new one.
        Assert.Equal("Em produção", Assert.Single(await service.GetAllAsync()).Name);
    }
}
