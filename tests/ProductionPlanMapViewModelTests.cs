/*
 * Checks that the production plan view model sums ordered quantities per product and packaging for
 * the selected production system, subtracts matching stock, and recomputes after a new order is
 * saved. The constructor seeds a fresh database through TestServices.Start. SaveOrder writes
 * documents through IDocumentService, and Quantities reads the resulting rows in a stable order.
 */
using Shared.Client.ViewModels;
using Shared.Data.Entities;
using Shared.Interfaces;
using static Shared.Tests.TestServices;

namespace Shared.Tests;

[Collection(nameof(TestServices))]
public class ProductionPlanMapViewModelTests
{
    private readonly EggProductionSystem _solo = new() { Id = Guid.NewGuid() }, _bio = new() { Id = Guid.NewGuid() };
    private readonly DocumentType _ec = new() { Code = "EC" }, _op = new() { Code = "OP" };
    private readonly ProductPackaging _box = new() { Id = Guid.NewGuid() };
    private readonly Product _eggs, _bioEggs, _trays;

    public ProductionPlanMapViewModelTests()
    {
        var packagedEgg = new ProductType { Code = "packagedegg" };
        // Only _eggs gets an Id up front because the stock rows below reference it. Its stock
        // totals 40 in the box and 50 with no packaging.
        _eggs = new() { Id = Guid.NewGuid(), ProductType = packagedEgg, EggProductionSystemId = _solo.Id };
        _bioEggs = new() { ProductType = packagedEgg, EggProductionSystemId = _bio.Id };
        _trays = new() { ProductType = new() { Code = "tray" }, EggProductionSystemId = _solo.Id };
        Start(_solo, _bio, _ec, _op, _eggs, _bioEggs, _trays, _box,
            new ProductStock { ProductId = _eggs.Id.Value, ProductPackagingId = _box.Id, Quantity = 30 },
            new ProductStock { ProductId = _eggs.Id.Value, ProductPackagingId = _box.Id, Quantity = 10 },
            new ProductStock { ProductId = _eggs.Id.Value, Quantity = 50 });
    }

    private Task<Document> SaveOrder(DocumentType type, params (Product Product, ProductPackaging? Box, double Quantity)[] lines) =>
        Get<IDocumentService>().SaveAsync(new Document { DocumentTypeId = type.Id, DocumentLines = lines.Select(l =>
            new DocumentLine { ProductId = l.Product.Id, ProductPackagingId = l.Box?.Id, Quantity = l.Quantity }).ToList() });

    /// <summary>
    /// Orders rows by ordered quantity, highest first, so the tuple assertions do not depend on row
    /// order.
    /// </summary>
    private static IEnumerable<(double, double, double)> Quantities(ProductionPlanMapViewModel viewModel) =>
        viewModel.Items.OrderByDescending(i => i.OrderedQuantity)
            .Select(i => (i.OrderedQuantity, i.QuantityInStock, i.QuantityToProduce));

    [Fact]
    public async Task Map_LeavesOutOtherLinesSumsSubtractsStockAndRefreshesOnSavedOrder()
    {
        await SaveOrder(_op, (_eggs, _box, 1000));
        await SaveOrder(_ec, (_eggs, _box, 30), (_eggs, null, 10), (_trays, _box, 5), (_bioEggs, _box, 7));
        var viewModel = new ProductionPlanMapViewModel(_solo);
        // Only the EC lines for _eggs in the _solo system are expected: 30 boxed against 40 in
        // stock and 10 unpacked against 50, so nothing is left to produce.
        Assert.Equal([(30.0, 40.0, 0.0), (10.0, 50.0, 0.0)], Quantities(viewModel));

        await SaveOrder(_ec, (_eggs, _box, 20));

        // The new order lifts boxed demand to 50 against 40 in stock, leaving 10 to produce.
        Assert.Equal([(50.0, 40.0, 10.0), (10.0, 50.0, 0.0)], Quantities(viewModel));
        viewModel.SelectedEggProductionSystem = viewModel.EggProductionSystems.Single(s => s.Id == _bio.Id);
        // _bioEggs has no stock, so all 7 ordered must be produced.
        Assert.Equal([(7.0, 0.0, 7.0)], Quantities(viewModel));
        Assert.Equal(viewModel.SelectedDate = new(2027, 1, 4), viewModel.Items.Single().PlannedDate);
        (bool, Document?)? closed = null;
        viewModel.RequestClose += (hasResult, document) => closed = (hasResult, document);
        viewModel.CloseCommand.Execute(null);
        Assert.Equal((false, null), closed);
    }
}
