/*
 * Lot query filter; a null EggProductionSystemId matches lots of every system.
 */
namespace Shared.Data.Filters;

public class LotFilter
{
    public Guid? EggProductionSystemId { get; set; }
}
