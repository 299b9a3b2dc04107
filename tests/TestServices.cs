/*
 * Builds a service provider over a new temp database file on each Start call, creates its schema
 * and saves the seed entities; Get resolves services from that provider.
 */
using Microsoft.Extensions.DependencyInjection;
using Shared.Data.DbContexts;
using Shared.DI.Infrastructure;

namespace Shared.Tests;

public static class TestServices
{
    public static void Start(params object[] seed)
    {
        var file = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid()}.db");
        ServiceLocator.Initialize(new ServiceCollection().AddSharedDB($"Data Source={file}").BuildServiceProvider());
        var dbContext = Get<AppDbContext>();
        dbContext.Database.EnsureCreated();
        dbContext.AddRange(seed);
        dbContext.SaveChanges();
        // Detaches the seed entities so later queries read from the database.
        dbContext.ChangeTracker.Clear();
    }

    public static T Get<T>() where T : notnull => ServiceLocator.GetRequiredService<T>();
}
