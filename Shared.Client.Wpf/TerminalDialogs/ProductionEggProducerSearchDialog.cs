/*
 * Lot-selection dialog for a production system given only by Id; the view model reads just the Id,
 * so a bare entity is enough.
 */
using Shared.Client.ViewModels;
using Shared.Data.Entities;

namespace Shared.Client.Wpf.TerminalDialogs;

public class ProductionEggProducerSearchDialog : ProductionEggLotSelectionDialog
{
    public ProductionEggProducerSearchDialog(Guid eggProductionSystemId) :
        base(new ProductionEggLotSelectionViewModel(new EggProductionSystem { Id = eggProductionSystemId }))
    {
    }
}
