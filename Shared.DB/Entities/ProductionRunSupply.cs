/*
 * Egg supply for a production run: infeed type code, lay date, zone names and egg source lot.
 * Zones starts empty rather than null.
 */
using Shared.Data.Enums;

namespace Shared.Data.Entities;

public class ProductionRunSupply : BaseEntity
{
    public InfeedTypeCode? InfeedTypeCode { get; set; }
    public DateTime? LayDate { get; set; }
    public List<string> Zones { get; set; } = new();
    public Guid? EggSourceId { get; set; }
    public Lot? EggSource { get; set; }
}
