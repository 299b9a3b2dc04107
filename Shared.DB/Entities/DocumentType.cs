/*
 * Document type identified by a code, used to list documents by type.
 */
namespace Shared.Data.Entities;

public class DocumentType : BaseEntity
{
    public string? Code { get; set; }
}
