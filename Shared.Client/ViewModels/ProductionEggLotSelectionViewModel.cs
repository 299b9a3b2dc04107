/*
 * Backs the lot-picking dialog. It loads every lot of one egg production system through
 * ILotService and shows the lots whose code contains the typed producer code. It reports the
 * choice through RequestClose. The load is started without being awaited, so Lots stays empty
 * until the query completes.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Shared.Data.Entities;
using Shared.Data.Filters;
using Shared.DI.Infrastructure;
using Shared.Interfaces;
using System.Collections.ObjectModel;

namespace Shared.Client.ViewModels;

public partial class ProductionEggLotSelectionViewModel : ObservableObject
{
    private readonly ILotService _lotService;
    private List<Lot> _lots = new();

    [ObservableProperty]
    public Lot? selectedLot;

    [ObservableProperty]
    public string producerCode = "";

    public ObservableCollection<Lot> Lots { get; } = new();

    public ProductionEggLotSelectionViewModel(EggProductionSystem eggProductionSystem)
    {
        // Resolved through ServiceLocator, so ServiceLocator.Initialize must have run before this
        // constructor.
        _lotService = ServiceLocator.GetRequiredService<ILotService>();

        LoadDataAsync(eggProductionSystem);
    }

    async Task LoadDataAsync(EggProductionSystem eggProductionSystem)
    {
        _lots = await _lotService.GetAllAsync(new LotFilter { EggProductionSystemId = eggProductionSystem.Id });
        RefreshLots();
    }

    void RefreshLots()
    {
        Lots.Clear();
        // Case-sensitive substring match, with a null code read as empty. An empty ProducerCode
        // keeps every lot, and "PT002" keeps "2PT002-B".
        foreach (var lot in _lots.Where(l => (l.Code ?? "").Contains(ProducerCode)))
        {
            Lots.Add(lot);
        }
    }

    partial void OnProducerCodeChanged(string value)
    {
        RefreshLots();
    }

    [RelayCommand]
    public void Select()
    {
        // With no selection the command does nothing and the dialog stays open.
        if (SelectedLot != null)
        {
            RequestClose?.Invoke(true, SelectedLot);
        }
    }

    [RelayCommand]
    public void Close()
    {
        RequestClose?.Invoke(false, null!);
    }

    public event Action<bool, Lot> RequestClose;
}
