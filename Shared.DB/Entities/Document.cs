/*
 * Numbered document of one type; its lines load only when included.
 */
namespace Shared.Data.Entities;

public class Document : BaseEntity
{
    public string? Number { get; set; }
    public Guid? DocumentTypeId { get; set; }
    public DocumentType? DocumentType { get; set; }
    public List<DocumentLine>? DocumentLines { get; set; }
}
