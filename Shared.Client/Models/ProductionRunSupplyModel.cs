/*
 * Editable, observable form of a production run supply. The entity constructor copies the stored
 * values, and GetEntity builds a new entity from the current ones. GetEntity carries the original
 * Id over, so saving its result updates rather than inserts; a model made without an entity yields
 * an entity with a null Id.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Data.Entities.Models;
using Shared.Data.Entities;

namespace Shared.Common.Models;

public partial class ProductionRunSupplyModel : ObservableObject
{
    private readonly Guid? _id;

    [ObservableProperty]
    private InfeedType? infeedType;

    [ObservableProperty]
    private DateTime? layDate;

    [ObservableProperty]
    private Lot? eggSource;

    public List<string> Zones { get; } = new();

    public ProductionRunSupplyModel()
    {
    }

    public ProductionRunSupplyModel(ProductionRunSupply productionRunSupply)
    {
        _id = productionRunSupply.Id;
        // Null when the entity has no code or the code matches no entry in InfeedType.List.
        infeedType = InfeedType.List().FirstOrDefault(t => t.Code == productionRunSupply.InfeedTypeCode);
        layDate = productionRunSupply.LayDate;
        eggSource = productionRunSupply.EggSource;
        // The zones go into the model's own list, so editing it leaves the source entity's list
        // unchanged.
        Zones.AddRange(productionRunSupply.Zones);
    }

    /// <summary>
    /// Zones is copied again here, and EggSourceId is taken from the lot so the key and the
    /// navigation agree.
    /// </summary>
    public ProductionRunSupply GetEntity()
    {
        return new ProductionRunSupply
        {
            Id = _id,
            InfeedTypeCode = InfeedType?.Code,
            LayDate = LayDate,
            Zones = Zones.ToList(),
            EggSourceId = EggSource?.Id,
            EggSource = EggSource
        };
    }
}
