/*
 * Document service that can also list the documents of one type.
 */
using Shared.Data.Entities;

namespace Shared.Interfaces;

public interface IDocumentService : IBaseEntityService<Document>
{
    Task<List<Document>> GetAllOfType(Guid documentTypeId, string[]? includes = null);
}
