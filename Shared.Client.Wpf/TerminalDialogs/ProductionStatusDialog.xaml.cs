/*
 * Shows the production status of one production run product. The constructor resolves the document
 * and message services and binds the dialog to itself, then waits for Loaded to build the run
 * product model and fetch the production order document by id. Any failure while loading shows an
 * error message and sets the dialog result to false. In design mode the constructor returns early,
 * so the services are never resolved and no loading happens. Cancel sets the dialog result to
 * false.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Shared.Client.Enums;
using Shared.Client.Interfaces;
using Shared.Common.Models;
using Shared.Data.Entities;
using Shared.DI.Infrastructure;
using Shared.Interfaces;
using Shared.Util;
using Shared.Wpf.Components;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;

namespace Shared.Client.Wpf.TerminalDialogs;

[ObservableObject]
public partial class ProductionStatusDialog : TerminalDialog
{
    private readonly IDocumentService _documentService;
    private readonly IMessageDialogManager _messageDialogManager;

    [ObservableProperty]
    private DocumentModel? productionOrderModel;

    [ObservableProperty]
    private ProductionRunProductModel productionRunProductModel = new ProductionRunProductModel();

    public ProductionStatusDialog(ProductionRunProduct productionRunProduct)
    {
        InitializeComponent();
        if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
        {
            return;
        }

        _documentService = ServiceLocator.GetRequiredService<IDocumentService>();
        _messageDialogManager = ServiceLocator.GetRequiredService<IMessageDialogManager>();
        DataContext = this;
        // Loading runs on Loaded because a constructor cannot await, and errors are caught inside
        // InitializeAsync rather than here.
        Loaded += async (_, _) =>
        {
            await InitializeAsync(productionRunProduct);
        };
    }
    private async Task InitializeAsync(ProductionRunProduct productionRunProduct)
    {
        try
        {
            if (productionRunProduct.ProductionOrderDocument == null)
            {
                throw new ArgumentNullException(nameof(productionRunProduct.ProductionOrderDocument), "Production order document cannot be null.");
            }

            ProductionRunProductModel = new ProductionRunProductModel(productionRunProduct);
            // The `!` asserts that Id has a value. If Id is null, `.Value` throws, and the catch
            // below reports that error.
            await LoadProductionOrderAsync(productionRunProduct.ProductionOrderDocument.Id!.Value);
        }
        catch (Exception ex)
        {
            _messageDialogManager.Show($"Error ao inicializar: {ex.Message}", "Erro", MessageDialogButton.Ok, MessageDialogIcon.Error);
            DialogResult = false;
            return;
        }
    }
    private async Task LoadProductionOrderAsync(Guid documentId)
    {
        var document = await _documentService.FindByIdAsync(documentId, DocumentUtil.DocumentOPIncludes);
        if (document == null)
        {
            // This exception reaches the catch in InitializeAsync, which turns it into an error
            // message and a false dialog result.
            throw new ArgumentNullException(nameof(document), "Document cannot be null.");
        }

        ProductionOrderModel = new DocumentModel(document);
    }

    [RelayCommand]
    private void Cancel()
    {
        DialogResult = false;
    }
}
