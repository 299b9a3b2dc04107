/*
 * Stock quantity row for a product and optional packaging; DBInventoryService sums these rows per
 * pair.
 */
namespace Shared.Data.Entities;

public class ProductStock : BaseEntity
{
    public Guid ProductId { get; set; }
    public Guid? ProductPackagingId { get; set; }
    public double Quantity { get; set; }
}
