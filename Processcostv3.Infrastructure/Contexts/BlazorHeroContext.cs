/*
 * Maps the Identity tables and the catalog tables for Entity Framework Core. It extends the
 * Identity context for BlazorHeroUser and exposes one DbSet for each catalog table. Before each
 * async save it stamps CreatedBy on newly added auditable entities, using the current user
 * service. OnModelCreating keeps the Identity model and adds the composite key for PSkomp.
 */
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Processcostv3.Application.Interfaces.Services;
using Processcostv3.Domain.Contracts;
using Processcostv3.Domain.Entities.Catalog;
using Processcostv3.Infrastructure.Models.Identity;
using System.Threading;
using System.Threading.Tasks;

namespace Processcostv3.Infrastructure.Contexts
{
    public class BlazorHeroContext : IdentityDbContext<BlazorHeroUser>
    {
        /// <summary>
        /// Supplies UserId at save time; it is read on every SaveChangesAsync call, not when the
        /// context is built.
        /// </summary>
        private readonly ICurrentUserService _currentUserService;

        public BlazorHeroContext(DbContextOptions<BlazorHeroContext> options, ICurrentUserService currentUserService)
            : base(options)
        {
            _currentUserService = currentUserService;
        }

        public DbSet<Project> Projects { get; set; }
        public DbSet<Branche> Branches { get; set; }
        public DbSet<SubBranche> SubBranches { get; set; }
        public DbSet<Produktkategorie> Produktkategorien { get; set; }
        public DbSet<HourlyRate> HourlyRates { get; set; }
        public DbSet<DetailsNEEMDI> DetailsNEEMDIs { get; set; }
        public DbSet<Systemkomponenten> Systemkomponenten { get; set; }
        public DbSet<SystemkomponentenArten> SystemkomponentenArten { get; set; }
        public DbSet<AutomatenArten> AutomatenArten { get; set; }
        public DbSet<ProjectSyskomps> ProjectSyskomps { get; set; }
        public DbSet<PSkomp> PSkomps { get; set; }
        public DbSet<vkORG> vkORGs { get; set; }

        public override Task<int> SaveChangesAsync(CancellationToken cancellationToken = new CancellationToken())
        {
            foreach (var entry in ChangeTracker.Entries<IAuditableEntity>())
            {
                // Only inserts are stamped. Modified rows keep their CreatedBy value, and no other
                // audit field is set here.
                if (entry.State == EntityState.Added)
                {
                    entry.Entity.CreatedBy = _currentUserService.UserId;
                }
            }
            return base.SaveChangesAsync(cancellationToken);
        }

        protected override void OnModelCreating(ModelBuilder builder)
        {
            // Calling the base keeps the Identity table mappings; without this call the AspNet
            // tables would not be configured.
            base.OnModelCreating(builder);
            // PSkomp has no single-column key, so its rows are identified by the pair of project
            // and component ids.
            builder.Entity<PSkomp>().HasKey(p => new { p.ProjectId, p.SystemkomponentenId });
        }
    }
}
