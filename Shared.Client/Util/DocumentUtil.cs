/*
 * Include paths that load a document's lines and each line's product.
 */
using Shared.Data.Entities;

namespace Shared.Util;

public static class DocumentUtil
{
    public static readonly string[] DocumentOPIncludes =
    [
        nameof(Document.DocumentLines),
        $"{nameof(Document.DocumentLines)}.{nameof(DocumentLine.Product)}"
    ];
}
