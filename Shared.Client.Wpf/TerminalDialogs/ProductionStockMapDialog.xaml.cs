/*
 * Hosts a production plan map view model. When the view model raises RequestClose, the dialog
 * stores the returned document in Result and uses the flag as its dialog result.
 */
using Shared.Client.ViewModels;
using Shared.Data.Entities;
using Shared.Wpf.Components;

namespace Shared.Client.Wpf.TerminalDialogs;

public partial class ProductionStockMapDialog : TerminalDialog
{
    public Document Result { get; set; }

    public ProductionStockMapDialog(ProductionPlanMapViewModel viewModel)
    {
        InitializeComponent();

        DataContext = viewModel;
        viewModel.RequestClose += ViewModel_RequestClose;
    }

    private void ViewModel_RequestClose(bool hasResult, Document result)
    {
        Result = result;
        DialogResult = hasResult;
    }
}
