/*
 * Trade lot identified by a code, referenced by Lot.TradeLotId.
 */
namespace Shared.Data.Entities;

public class TradeLot : BaseEntity
{
    public string? Code { get; set; }
}
