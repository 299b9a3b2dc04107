/*
 * A lot and its links to a production system, packing center location, lot type, product, series
 * and trade lot, each as a foreign key plus a navigation. Saving with only the navigations set
 * fills in the keys, as the service tests check.
 */
namespace Shared.Data.Entities;

public class Lot : BaseEntity
{
    public string? Code { get; set; }
    public Guid? EggProductionSystemId { get; set; }
    public EggProductionSystem? EggProductionSystem { get; set; }
    public Guid? PackingCenterLocationId { get; set; }
    public PackingCenterLocation? PackingCenterLocation { get; set; }
    public Guid? LotTypeId { get; set; }
    public LotType? LotType { get; set; }
    public Guid? ProductId { get; set; }
    public Product? Product { get; set; }
    public Guid? SeriesId { get; set; }
    public Series? Series { get; set; }
    public Guid? TradeLotId { get; set; }
    public TradeLot? TradeLot { get; set; }
}
