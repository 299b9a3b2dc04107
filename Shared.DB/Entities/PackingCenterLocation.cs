/*
 * Packing center location named by Name, referenced by Lot.
 */
namespace Shared.Data.Entities;

public class PackingCenterLocation : BaseEntity
{
    public string? Name { get; set; }
}
