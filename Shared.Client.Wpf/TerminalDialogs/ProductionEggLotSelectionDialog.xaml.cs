/*
 * Binds a lot-selection view model to this dialog. On the model's RequestClose it stores the lot
 * in Result and sets DialogResult, which closes a window opened with ShowDialog. After a cancel,
 * Result is null.
 */
using Shared.Client.ViewModels;
using Shared.Data.Entities;
using Shared.Wpf.Components;

namespace Shared.Client.Wpf.TerminalDialogs;

public partial class ProductionEggLotSelectionDialog : TerminalDialog
{
    public Lot? Result { get; set; }

    public ProductionEggLotSelectionDialog(ProductionEggLotSelectionViewModel viewModel)
    {
        InitializeComponent();

        DataContext = viewModel;
        viewModel.RequestClose += ViewModel_RequestClose;
    }

    private void ViewModel_RequestClose(bool hasResult, Lot result)
    {
        Result = result;
        DialogResult = hasResult;
    }
}
