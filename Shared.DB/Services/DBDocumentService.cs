/*
 * Document service that adds listing of the documents of one type.
 */
using Shared.Data.DbContexts;
using Shared.Data.Entities;
using Shared.DB.Interfaces;
using Shared.Events.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

public class DBDocumentService : DBBaseEntityService<Document>, IDocumentService
{
    public DBDocumentService(AppDbContext dbContext, IBaseEntityRepository<Document> repository,
        IEntityEventStore entityEventStore) : base(dbContext, repository, entityEventStore)
    {
    }

    /// <summary>
    /// Filters on DocumentTypeId and leaves soft-deleted documents out; includes takes paths such
    /// as DocumentUtil.DocumentOPIncludes.
    /// </summary>
    public async Task<List<Document>> GetAllOfType(Guid documentTypeId, string[]? includes = null)
    {
        return await _repository.GetAllAsync(document => document.DocumentTypeId == documentTypeId, includes);
    }
}
