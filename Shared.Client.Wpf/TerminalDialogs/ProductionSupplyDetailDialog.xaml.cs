/*
 * A WPF dialog for creating or editing one production run supply, with the dialog set as its own
 * data context so the generated observable properties and relay commands drive the view. Setup
 * loads lot and document types, limits infeed types by the grader's accumulator, and builds zone
 * groups from its tracks. It then preselects groups from the supply's stored zones. Egg source
 * search opens one of two child dialogs chosen by infeed type. Save validates, rewrites the zone
 * list from the selected groups and hands the entity out through Result before closing with a true
 * result.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Data.Entities.Models;
using Shared.Client.Enums;
using Shared.Client.Interfaces;
using Shared.Client.ViewModels;
using Shared.Client.Wpf.ViewModels;
using Shared.Common;
using Shared.Common.Models;
using Shared.Data.Entities;
using Shared.Data.Enums;
using Shared.DI.Infrastructure;
using Shared.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
namespace Shared.Client.Wpf.TerminalDialogs
{
    [ObservableObject]
    public partial class ProductionSupplyDetailDialog
    {
        /// <summary>
        /// False when no infeed type is set; refreshed both when the model is replaced and, through
        /// the handler attached at the end of InitializeAsync, when its InfeedType changes.
        /// </summary>
        public bool IsEggSourceVisible => ProductionRunSupplyModel.InfeedType?.Code == InfeedTypeCode.EggSource;
        private readonly IDocumentService _documentService;
        private readonly IDocumentTypeService _documentTypeService;
        private readonly ILotTypeService _lotTypeService;
        private readonly IMessageDialogManager _messageDialogManager;
        private readonly EggGrader _eggGrader;
        private readonly EggProductionSystem _eggProductionSystem;

        [ObservableProperty, NotifyPropertyChangedFor(nameof(IsEggSourceVisible))]
        private ProductionRunSupplyModel productionRunSupplyModel = new();

        private List<DocumentType> _documentTypes = new();
        private List<LotType> _lotTypes = new();
        [ObservableProperty] private List<string> zones = new();
        [ObservableProperty] private List<InfeedType> infeedTypes = new();
        [ObservableProperty] private ObservableCollection<SelectableItem<ZoneGroupViewModel>> zoneGroups = new();

        /// <summary>
        /// Stays null unless Save passes validation, so callers should read it only after a true
        /// dialog result.
        /// </summary>
        public ProductionRunSupply Result;

        /// <summary>
        /// Services come from the service locator; passing no supply opens the dialog for a new one
        /// with defaults.
        /// </summary>
        public ProductionSupplyDetailDialog(EggGrader eggGrader, EggProductionSystem eggProductionSystem, ProductionRunSupply productionRunSupply = null)
        {
            _documentService = ServiceLocator.GetRequiredService<IDocumentService>();
            _documentTypeService = ServiceLocator.GetRequiredService<IDocumentTypeService>();
            _lotTypeService = ServiceLocator.GetRequiredService<ILotTypeService>();
            _messageDialogManager = ServiceLocator.GetRequiredService<IMessageDialogManager>();
            _eggGrader = eggGrader;
            _eggProductionSystem = eggProductionSystem;
            InitializeComponent();
            DataContext = this;
            // Not awaited, so the constructor returns at the first await and the lists and model
            // fill in once the service calls complete.
            InitializeAsync(productionRunSupply);
        }

        private async Task InitializeAsync(ProductionRunSupply productionRunSupply)
        {
            _lotTypes = await _lotTypeService.GetAllAsync();
            _documentTypes = await _documentTypeService.GetAllAsync();

            var infeedTypes = InfeedType.List();
            // Without an accumulator only the daily lot source infeed type is offered.
            if (_eggGrader.HasAccumulator)
            {
                InfeedTypes = infeedTypes;
            }
            else
            {
                InfeedTypes = infeedTypes.Where(x => x.Code == InfeedTypeCode.DailyLotSource).ToList();
            }


            // Tracks are paired into groups of two, with an odd last track alone: five tracks give
            // {1,2}, {3,4}, {5}; zero tracks give no groups, so Validate can never pass the zone
            // check.
            for (int i = 1; i <= _eggGrader.NumTracks; i += 2)
            {
                int firstZone = i;
                int secondZone = i + 1;

                if (secondZone <= _eggGrader.NumTracks)
                {
                    ZoneGroups.Add(new SelectableItem<ZoneGroupViewModel>(new ZoneGroupViewModel(new List<int> { firstZone, secondZone }), false));
                }
                else
                {
                    ZoneGroups.Add(new SelectableItem<ZoneGroupViewModel>(new ZoneGroupViewModel(new List<int> { firstZone }), false));
                }
            }

            // A new supply defaults to the first offered infeed type (null if none) and today's
            // lay date.
            if (productionRunSupply == null)
            {
                ProductionRunSupplyModel = new ProductionRunSupplyModel();
                ProductionRunSupplyModel.InfeedType = InfeedTypes.FirstOrDefault();
                ProductionRunSupplyModel.LayDate = DateTime.Today;
            }
            else
            {
                ProductionRunSupplyModel = new ProductionRunSupplyModel(productionRunSupply);
            }

            // A group is preselected when any of its track numbers appears, as a string, in the
            // model's zones: stored zones ["3"] select group {3,4}.
            foreach(var zoneGroup in ZoneGroups)
            {
                bool zoneGroupSelected = false;
                foreach(int zoneId in zoneGroup.Item.ZoneGroups)
                {
                    if (ProductionRunSupplyModel.Zones.Contains(zoneId.ToString()))
                    {
                        zoneGroupSelected = true;
                        break;
                    }
                }
                zoneGroup.IsSelected = zoneGroupSelected;
            }


            // Subscribed on the final model instance so the visibility flag follows infeed changes
            // made in the view.
            ProductionRunSupplyModel.PropertyChanged += ProductionRunSupplyModel_PropertyChanged;
        }

        private void ProductionRunSupplyModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ProductionRunSupplyModel.InfeedType))
            {
                OnPropertyChanged(nameof(IsEggSourceVisible));
            }
        }

        [RelayCommand]
        private void EggSourceSearch()
        {
            if (ProductionRunSupplyModel.InfeedType == null) return;

            // Daily lot source opens the lot selection dialog; egg source opens the producer
            // search, which requires the production system to have an Id, since Value on an empty
            // nullable throws.
            if (ProductionRunSupplyModel.InfeedType.Code == InfeedTypeCode.DailyLotSource)
            {
                ProductionEggLotSelectionDialog dialog = new(new ProductionEggLotSelectionViewModel(_eggProductionSystem));
                bool? res = dialog.ShowDialog();
                // Only a confirmed dialog with a non-null result replaces the egg source;
                // cancelling keeps the current one.
                if (res.HasValue && res.Value)
                {
                    var eggSource = dialog.Result;
                    if (eggSource != null)
                    {
                        ProductionRunSupplyModel.EggSource = eggSource;
                    }
                }
            }
            else if (ProductionRunSupplyModel.InfeedType.Code == InfeedTypeCode.EggSource)
            {
                ProductionEggProducerSearchDialog dialog = new (_eggProductionSystem.Id!.Value);
                bool? res = dialog.ShowDialog();
                if (res.HasValue && res.Value)
                {
                    var eggSource = dialog.Result;
                    if (eggSource != null)
                    {
                        ProductionRunSupplyModel.EggSource = eggSource;
                    }
                }
            }
        }

        [RelayCommand]
        private void EggSourceClear()
        {
            ProductionRunSupplyModel.EggSource = null;
        }

        /// <summary>
        /// Checks run in order and the first failure shows its message and returns false; an egg
        /// source is required only for the egg source infeed type.
        /// </summary>
        bool Validate()
        {
            if (ProductionRunSupplyModel.InfeedType == null)
            {
                _messageDialogManager.Show("Método de Introdução inválido ou vazio", "Erro Validação", MessageDialogButton.Ok, MessageDialogIcon.Error);
                return false;
            }
            // MinValue is treated as unset just like null.
            if (ProductionRunSupplyModel.LayDate == null || ProductionRunSupplyModel.LayDate == DateTime.MinValue)
            {
                _messageDialogManager.Show("Data de Postura inválida ou vazia", "Erro Validação", MessageDialogButton.Ok, MessageDialogIcon.Error);
                return false;
            }
            if(!ZoneGroups.Any(zg => zg.IsSelected))
            {
                _messageDialogManager.Show("Necessário selecionar pelo menos uma zona", "Erro Validação", MessageDialogButton.Ok, MessageDialogIcon.Error);
                return false;
            }
            if (ProductionRunSupplyModel.InfeedType.Code == InfeedTypeCode.EggSource && ProductionRunSupplyModel.EggSource == null)
            {
                _messageDialogManager.Show("Proveniencia inválida ou vazia", "Erro Validação", MessageDialogButton.Ok, MessageDialogIcon.Error);
                return false;
            }

            return true;
        }

        [RelayCommand]
        private void Save()
        {
            if (!Validate())
                return;

            // Add selected zones
            ProductionRunSupplyModel.Zones.Clear();
            // Zones are rebuilt from scratch so deselected groups are dropped: selecting {1,2} and
            // {5} yields ["1","2","5"].
            foreach(var selectableZoneGroup in ZoneGroups)
            {
                if (selectableZoneGroup.IsSelected)
                {
                    foreach (var zoneGroup in selectableZoneGroup.Item.ZoneGroups)
                    {
                        ProductionRunSupplyModel.Zones.Add(zoneGroup.ToString());
                    }
                }
            }

            // The entity is built after the zones are written so it carries them; setting
            // DialogResult then closes the window.
            Result = ProductionRunSupplyModel.GetEntity();
            DialogResult = true;
        }

        [RelayCommand]
        private void Cancel()
        {
            // Closes with a false result and leaves Result null.
            DialogResult = false;
        }
    }
}
