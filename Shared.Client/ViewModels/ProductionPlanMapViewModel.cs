/*
 * Computes, for the selected egg production system, how many packaged-egg units still need to be
 * produced. It sums the quantities on documents of the type coded "EC", compares each total with
 * current stock, and exposes the rows as Items. The constructor resolves services, registers a
 * document-change handler and starts a load without awaiting it; that load fetches document types
 * and production systems in parallel, then builds the rows. A new selected system or date, or a
 * change to an EC document, rebuilds Items. GetItems returns no rows until RefreshDocumentTypes
 * has set _ecDocumentType.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Shared.Data.Entities;
using Shared.DI.Infrastructure;
using Shared.Events;
using Shared.Events.Interfaces;
using Shared.Interfaces;
using System.Collections.ObjectModel;

namespace Shared.Client.ViewModels;

public partial class ProductionPlanMapViewModel : ObservableObject
{
    private readonly IDocumentService _documentService;
    private readonly IDocumentTypeService _documentTypeService;

    private readonly IEggProductionSystemService _eggProductionSystemService;
    private readonly IEntityEventStore _entityEventStore;
    private readonly IInventoryService _inventoryService;

    /// <summary>
    /// Set by RefreshDocumentTypes and null until then; GetItems checks for null.
    /// </summary>
    private DocumentType _ecDocumentType;

    [ObservableProperty]
    public ObservableCollection<EggProductionSystem> eggProductionSystems = new();

    [ObservableProperty]
    public EggProductionSystem selectedEggProductionSystem;

    [ObservableProperty]
    public DateTime selectedDate = DateTime.Today;

    public ObservableCollection<ProductionPlanItem> Items { get; } = new();

    public ProductionPlanMapViewModel(EggProductionSystem? defaultEggProductionSystem = null)
    {
        _documentService = ServiceLocator.GetRequiredService<IDocumentService>();
        _documentTypeService = ServiceLocator.GetRequiredService<IDocumentTypeService>();
        _eggProductionSystemService = ServiceLocator.GetRequiredService<IEggProductionSystemService>();
        _entityEventStore = ServiceLocator.GetRequiredService<IEntityEventStore>();
        _inventoryService = ServiceLocator.GetRequiredService<IInventoryService>();

        // Only changes to documents of the EC type start a rebuild, and that rebuild is not
        // awaited.
        _entityEventStore
            .RegisterHandler<EntityChangedEvent<Document>>(
                (evt) =>
                {
                    if (evt.Entity.DocumentTypeId == _ecDocumentType.Id)
                    {
                        RefreshDocumentsAsync();
                    }
                }
            );

        // When a non-null system is passed, this fires OnSelectedEggProductionSystemChanged. That
        // refresh runs before document types are loaded, so GetItems returns an empty list.
        SelectedEggProductionSystem = defaultEggProductionSystem;

        // The load is not awaited, so the constructor returns before any data arrives.
        LoadDataAsync();
    }

    async Task LoadDataAsync()
    {
        // The items are built only after both lookups finish, because GetItems needs
        // _ecDocumentType and the restored selection.
        await RefreshDataAsync();
        await RefreshDocumentsAsync();
    }

    async Task RefreshDataAsync()
    {
        await Task
            .WhenAll(
                [
                    RefreshDocumentTypes(),
                    RefreshEggProductionSystems()
                ]
            );
    }

    async Task RefreshEggProductionSystems()
    {
        var list = await _eggProductionSystemService.GetAllAsync();
        // The Id is captured before clearing, so the selection can be restored to the matching
        // entity from the new list.
        var selectedEggProductionSystemId = SelectedEggProductionSystem?.Id;

        EggProductionSystems.Clear();
        foreach (var eggProductionSystem in list)
        {
            EggProductionSystems.Add(eggProductionSystem);
        }
        if (selectedEggProductionSystemId == null)
        {
            SelectedEggProductionSystem = null!;
        }
        else
        {
            SelectedEggProductionSystem = EggProductionSystems.FirstOrDefault(
                eps => eps.Id == selectedEggProductionSystemId);
        }

        // If nothing was selected or the old system is gone, the first system is selected; on an
        // empty list the selection stays null. Each assignment that changes the value also
        // triggers a rebuild of Items.
        if (SelectedEggProductionSystem == null)
        {
            SelectedEggProductionSystem = EggProductionSystems.FirstOrDefault();
        }
    }

    async Task RefreshDocumentTypes()
    {
        var list = await _documentTypeService.GetAllAsync();
        // First throws if no document type has the code "EC".
        _ecDocumentType = list.First(t => t.Code == "EC");
    }

    async Task<List<ProductionPlanItem>> GetItems()
    {
        if (_ecDocumentType == null)
        {
            return [];
        }

        // These include paths load each line's product, product type and packaging, which the
        // filter below reads.
        var documents = await _documentService
            .GetAllOfType(
                _ecDocumentType.Id!.Value,
                [
                    nameof(Document.DocumentLines),
                    $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.Product)}",
                    $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.Product)}.{nameof(Product.ProductType)}",
                    $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.ProductPackaging)}"
                ]
            );

        // Keeps only lines whose product is of type "packagedegg" and belongs to the selected
        // system, then sums quantities per (product, packaging) pair. For example, lines of 30 and
        // 20 for the same pair on different documents give one entry of 50. Lines with no
        // packaging form their own group.
        var productQuantityMap = documents
            .SelectMany(d => d.DocumentLines ?? [])
            .Where(dl =>
                dl.Product != null
                && dl.Product.ProductType != null && dl.Product.ProductType.Code == "packagedegg"
                && dl.Product.EggProductionSystemId != null
                && dl.Product.EggProductionSystemId == SelectedEggProductionSystem?.Id
            )
            .GroupBy(dl => (dl.Product!.Id, dl.ProductPackaging?.Id))
            .Select(g => (Product: g.First().Product!, ProductPackaging: g.First().ProductPackaging!, TotalQuantity: g.Sum(dl => dl.Quantity)))
            .ToList();

        var productIds = productQuantityMap
            .Select(p => p.Product.Id!.Value)
            .ToList();

        // Stock is looked up by product id only. The dictionary below is keyed by (product,
        // packaging), so each ordered pair is matched to its own stock, and ToDictionary throws on
        // a duplicate pair.
        var productQuantities = await _inventoryService.GetCurrentStockForProductsAndPackagingsAsync(productIds);

        var productQuantityDictionary = productQuantities
            .ToDictionary(x => (x.ProductId, x.ProductPackagingId), x => x.Quantity);


        var items =
            new List<ProductionPlanItem>();
        foreach ((var product, var productPackaging, var orderedQuantity) in productQuantityMap)
        {
            // A pair with no stock entry counts as 0 in stock.
            var quantityInStock
                = productQuantityDictionary.TryGetValue((product.Id!.Value, productPackaging?.Id), out var stock)
                ? stock : 0;

            // The amount to produce never goes below zero: 50 ordered with 70 in stock gives 0,
            // and 50 ordered with 20 in stock gives 30.
            var item = new ProductionPlanItem
            {
                PlannedDate = SelectedDate,
                Product = product,
                ProductPackaging = productPackaging,
                OrderedQuantity = orderedQuantity,
                QuantityInStock = quantityInStock,
                QuantityToProduce = Math.Max(0, orderedQuantity - quantityInStock)
            };
            items.Add(item);
        }

        return items;
    }

    async Task RefreshDocumentsAsync()
    {
        var items = await GetItems();

        // Items is refilled in place, so bindings keep the same collection instance.
        Items.Clear();
        foreach (var item in items)
        {
            Items.Add(item);
        }
    }

    partial void OnSelectedEggProductionSystemChanged(EggProductionSystem value)
    {
        RefreshDocumentsAsync();
    }

    partial void OnSelectedDateChanged(DateTime oldValue, DateTime newValue)
    {
        RefreshDocumentsAsync();
    }

    [RelayCommand]
    public void Close()
    {
        // Signals the view to close with false and no document.
        RequestClose?.Invoke(false, null!);
    }

    public event Action<bool, Document> RequestClose;

    #region Classes
    /// <summary>
    /// One plan row: the ordered total, current stock and remaining amount to produce for a product
    /// and packaging, stamped with the selected date.
    /// </summary>
    public class ProductionPlanItem
    {
        public required DateTime PlannedDate { get; init; }
        public required Product Product { get; init; }
        public required ProductPackaging ProductPackaging { get; init; }
        public required double OrderedQuantity { get; init; }
        public required double QuantityInStock { get; init; }
        public required double QuantityToProduce { get; init; }
    }
    #endregion
}
