// Stand-in for the parts of ABP that this project calls, over EF Core: ABP is not served here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;
using Volo.Abp.Identity.EntityFrameworkCore;
using Volo.Abp.Modularity;
using Volo.Abp.ObjectExtending;

namespace System
{
    /// <summary>
    /// Imitates the ABP pieces used here over EF Core: extension mappings pile up as delegates, and
    /// the context runs them when it builds its model.
    /// </summary>
    public static class AbpExtensions
    {
        public static bool IsNullOrWhiteSpace(this string? value) => string.IsNullOrWhiteSpace(value);

        public static bool IsNullOrEmpty<T>(this ICollection<T>? source) => source == null || source.Count == 0;
    }
}

namespace Volo.Abp.Modularity
{
    public class ServiceConfigurationContext;

    public class DependsOnAttribute : Attribute
    {
        /// <summary>
        /// This stub drops the depended types, unlike ABP, which keeps them to order modules.
        /// </summary>
        public DependsOnAttribute(params Type[] dependedTypes)
        {
        }
    }

    public abstract class AbpModule
    {
        public virtual void ConfigureServices(ServiceConfigurationContext context)
        {
        }
    }
}

namespace Volo.Abp.ObjectExtending
{
    public class ObjectExtensionManager
    {
        public static ObjectExtensionManager Instance { get; } = new();

        internal Action<ModelBuilder>? EfCoreMappings;

        public ObjectExtensionManager MapEfCoreProperty<TEntity, TProperty>(string name, Action<EntityTypeBuilder, PropertyBuilder>? configure = null)
        {
            EfCoreMappings += modelBuilder =>
            {
                var entity = modelBuilder.Entity(typeof(TEntity));
                var property = entity.IndexerProperty<TProperty>(name);
                configure?.Invoke(entity, property);
            };
            return this;
        }
    }
}

namespace Volo.Abp.EntityFrameworkCore
{
    public interface IDbContextProvider<TDbContext>
    {
        Task<TDbContext> GetDbContextAsync();
    }
}

namespace Volo.Abp.Domain.Repositories.EntityFrameworkCore
{
    public abstract class EfCoreRepository<TEntity>(IDbContextProvider<IIdentityDbContext> dbContextProvider)
        where TEntity : class
    {
        protected Task<IIdentityDbContext> GetDbContextAsync() => dbContextProvider.GetDbContextAsync();

        protected async Task<DbSet<TEntity>> GetDbSetAsync() => (await GetDbContextAsync()).Set<TEntity>();

        /// <summary>
        /// Returns the argument unchanged, unlike ABP, which falls back to the ambient token when
        /// none is given.
        /// </summary>
        protected CancellationToken GetCancellationToken(CancellationToken cancellationToken) => cancellationToken;
    }
}

namespace Volo.Abp.Identity
{
    public abstract class Entity
    {
        private readonly Dictionary<string, object?> _extraProperties = new();

        public Guid Id { get; set; } = Guid.NewGuid();

        public object? this[string name]
        {
            get => _extraProperties.GetValueOrDefault(name);
            set => _extraProperties[name] = value;
        }

        public void SetProperty(string name, object? value) => this[name] = value;
    }

    public class IdentityUser : Entity
    {
        public string? UserName { get; set; }
        public string? Name { get; set; }
        public string? PhoneNumber { get; set; }
        public bool PhoneNumberConfirmed { get; set; }
    }

    public class IdentityRole : Entity;

    public class OrganizationUnit : Entity
    {
        public Guid? ParentId { get; set; }
        public string DisplayName { get; set; } = "";
    }
}

namespace Volo.Abp.Identity.EntityFrameworkCore
{
    public interface IIdentityDbContext
    {
        DbSet<IdentityUser> Users { get; }
        DbSet<TEntity> Set<TEntity>() where TEntity : class;
        Task<int> SaveChangesAsync(CancellationToken cancellationToken = default);
    }

    public class IdentityDbContext(DbContextOptions<IdentityDbContext> options)
        : DbContext(options), IIdentityDbContext, IDbContextProvider<IIdentityDbContext>
    {
        public DbSet<IdentityUser> Users => Set<IdentityUser>();

        public Task<IIdentityDbContext> GetDbContextAsync() => Task.FromResult<IIdentityDbContext>(this);

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            ObjectExtensionManager.Instance.EfCoreMappings?.Invoke(modelBuilder);
        }
    }

    public class EfCoreIdentityUserRepository(IDbContextProvider<IIdentityDbContext> dbContextProvider)
        : EfCoreRepository<IdentityUser>(dbContextProvider);

    public class EfCoreOrganizationUnitRepository(IDbContextProvider<IIdentityDbContext> dbContextProvider)
        : EfCoreRepository<OrganizationUnit>(dbContextProvider);

    public class AbpIdentityEntityFrameworkCoreModule : AbpModule;

    public static class IdentityUserQueryableExtensions
    {
        /// <summary>
        /// Ignores include here, unlike ABP, which adds the user's detail collections when it is
        /// true.
        /// </summary>
        public static IQueryable<IdentityUser> IncludeDetails(this IQueryable<IdentityUser> query, bool include) => query;
    }
}
