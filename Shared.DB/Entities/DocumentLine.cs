/*
 * One document line: a product, an optional packaging and a quantity; DocumentId links it to its
 * Document.
 */
namespace Shared.Data.Entities;

public class DocumentLine : BaseEntity
{
    public Guid? DocumentId { get; set; }
    public Guid? ProductId { get; set; }
    public Product? Product { get; set; }
    public Guid? ProductPackagingId { get; set; }
    public ProductPackaging? ProductPackaging { get; set; }
    public double Quantity { get; set; }
}
