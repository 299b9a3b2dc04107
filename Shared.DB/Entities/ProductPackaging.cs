/*
 * Packaging option named by Name, referenced by document lines.
 */
namespace Shared.Data.Entities;

public class ProductPackaging : BaseEntity
{
    public string? Name { get; set; }
}
