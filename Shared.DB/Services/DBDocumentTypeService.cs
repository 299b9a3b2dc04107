/*
 * Document type service built on the base service with no additions; it is constructed with the
 * generic DocumentType repository.
 */
using Shared.Data.DbContexts;
using Shared.Data.Entities;
using Shared.DB.Interfaces;
using Shared.Events.Interfaces;
using Shared.Interfaces;

namespace Shared.DB.Services;

public class DBDocumentTypeService : DBBaseEntityService<DocumentType>, IDocumentTypeService
{
    public DBDocumentTypeService(AppDbContext dbContext, IBaseEntityRepository<DocumentType> repository,
        IEntityEventStore entityEventStore) : base(dbContext, repository, entityEventStore)
    {
    }
}
