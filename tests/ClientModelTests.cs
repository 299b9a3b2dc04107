/*
 * Tests the supply model's round trip to its entity, and the lot-selection view model's listing,
 * search and close event. Both run in the shared TestServices collection.
 */
using Shared.Client.ViewModels;
using Shared.Common.Models;
using Shared.Data.Entities;
using Shared.Data.Enums;
using static Shared.Tests.TestServices;

namespace Shared.Tests;

[Collection(nameof(TestServices))]
public class ClientModelTests
{
    [Fact]
    public void SupplyModel_FromEntityAndBackKeepsItsValues()
    {
        var lot = new Lot { Id = Guid.NewGuid(), Code = "2PT001" };
        var supply = new ProductionRunSupply { Id = Guid.NewGuid(), InfeedTypeCode = InfeedTypeCode.EggSource,
            LayDate = new DateTime(2026, 12, 1), Zones = ["3", "4"], EggSource = lot };

        // Going to the model and back must keep the Id, map the code through InfeedType and back,
        // and take EggSourceId from the lot.
        var entity = new ProductionRunSupplyModel(supply).GetEntity();

        Assert.Equal((supply.Id, supply.InfeedTypeCode, supply.LayDate, lot.Id),
            (entity.Id, entity.InfeedTypeCode, entity.LayDate, entity.EggSourceId));
        Assert.Equal(supply.Zones, entity.Zones);
    }

    [Fact]
    public void LotSelection_ListsTheSystemsLotsSearchesByProducerAndClosesWithTheSelected()
    {
        var (solo, bio) = (new EggProductionSystem(), new EggProductionSystem());
        Start(new Lot { Code = "2PT001-A", EggProductionSystem = solo }, new Lot { Code = "2PT002-B", EggProductionSystem = solo },
            new Lot { Code = "2PT002-C", EggProductionSystem = bio });

        var viewModel = new ProductionEggLotSelectionViewModel(solo);
        // Only solo's two lots are listed. Lots is read right after construction, so the test
        // expects the un-awaited load to have finished.
        Assert.Equal(["2PT001-A", "2PT002-B"], viewModel.Lots.Select(l => l.Code).Order());
        viewModel.ProducerCode = "PT002";
        // "PT002" leaves only 2PT002-B among solo's lots, because 2PT002-C belongs to bio;
        // Assert.Single returns that lot.
        viewModel.SelectedLot = Assert.Single(viewModel.Lots);

        (bool, Lot?)? closed = null;
        viewModel.RequestClose += (hasResult, lot) => closed = (hasResult, lot);
        viewModel.SelectCommand.Execute(null);
        // SelectCommand, generated from Select, raises RequestClose with true and the selected
        // lot.
        Assert.Equal((true, viewModel.SelectedLot), closed);
    }
}
