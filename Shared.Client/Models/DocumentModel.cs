/*
 * Read-only copy of a document's number and lines. Null lines become an empty list, so
 * DocumentLines is never null.
 */
using Shared.Data.Entities;

namespace Shared.Common.Models;

public class DocumentModel
{
    public DocumentModel(Document document)
    {
        Number = document.Number;
        DocumentLines = document.DocumentLines ?? [];
    }

    public string? Number { get; }
    public List<DocumentLine> DocumentLines { get; }
}
