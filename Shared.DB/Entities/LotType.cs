/*
 * Lot type named by Name, referenced by Lot.LotTypeId.
 */
namespace Shared.Data.Entities;

public class LotType : BaseEntity
{
    public string? Name { get; set; }
}
