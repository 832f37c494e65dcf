/*
 * Fills a fresh database with the administrator role and user, the lookup tables and one test
 * project, then realigns the PostgreSQL id sequences. SeedAsync first makes sure the administrator
 * exists, then checks each table with AnyAsync and queues fixed rows with explicit Ids. One final
 * SaveChangesAsync writes the queued rows, except the project, which is saved early so its
 * CreatedBy can be set afterwards. The raw SQL runs last so that every sequence continues after
 * the highest Id now stored.
 */
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Processcostv3.Domain.Entities.Catalog;
using Processcostv3.Domain.Enums;
using Processcostv3.Infrastructure.Contexts;
using Processcostv3.Infrastructure.Models.Identity;
using Processcostv3.Shared.Constants.Permission;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;

namespace Processcostv3.Infrastructure.Seeding
{
    /// <summary>
    /// Seeds the rows the code reads by key or by name and no command creates; each table only
    /// while it is empty.
    /// </summary>
    public class DatabaseSeeder
    {
        /// <summary>
        /// Used both to find or create the role and to add the administrator to it, so the two
        /// always name the same role.
        /// </summary>
        public const string AdministratorRole = "Administrator";

        /// <summary>
        /// PostgreSQL setval moves each table's serial sequence to its current highest Id. The seed
        /// inserts rows with explicit Ids, which leaves the sequences behind, so without this step
        /// the next generated Id could collide with a seeded row. For example, Systemkomponenten
        /// ends at Id 99, so the next new component gets 100, and Branches ends at 28, so the next
        /// branch gets 29.
        /// </summary>
        private const string ResetSequences = @"
SELECT setval(pg_get_serial_sequence('""vkORGs""', 'Id'), (SELECT MAX(""Id"") FROM ""vkORGs""));
SELECT setval(pg_get_serial_sequence('""HourlyRates""', 'Id'), (SELECT MAX(""Id"") FROM ""HourlyRates""));
SELECT setval(pg_get_serial_sequence('""DetailsNEEMDIs""', 'Id'), (SELECT MAX(""Id"") FROM ""DetailsNEEMDIs""));
SELECT setval(pg_get_serial_sequence('""SubBranches""', 'Id'), (SELECT MAX(""Id"") FROM ""SubBranches""));
SELECT setval(pg_get_serial_sequence('""Branches""', 'Id'), (SELECT MAX(""Id"") FROM ""Branches""));
SELECT setval(pg_get_serial_sequence('""Produktkategorien""', 'Id'), (SELECT MAX(""Id"") FROM ""Produktkategorien""));
SELECT setval(pg_get_serial_sequence('""AutomatenArten""', 'Id'), (SELECT MAX(""Id"") FROM ""AutomatenArten""));
SELECT setval(pg_get_serial_sequence('""SystemkomponentenArten""', 'Id'), (SELECT MAX(""Id"") FROM ""SystemkomponentenArten""));
SELECT setval(pg_get_serial_sequence('""Systemkomponenten""', 'Id'), (SELECT MAX(""Id"") FROM ""Systemkomponenten""));
SELECT setval(pg_get_serial_sequence('""Projects""', 'Id'), (SELECT MAX(""Id"") FROM ""Projects""));";

        /// <summary>
        /// The (SubProcess, ProcessStep) pairs the project dialog looks up.
        /// </summary>
        private static readonly string[][] ProcessSteps =
        {
            new[] { "Teilprozess 1", "Bedarfsermittlung" },
            new[] { "Teilprozess 1", "Bestandsprüfung" },
            new[] { "Teilprozess 1", "Bedarfsanfrage" },
            new[] { "Teilprozess 1", "Bedarfsprüfung" },
            new[] { "Teilprozess 1", "Bedarfsfreigabe" },
            new[] { "Teilprozess 2", "Suche Lieferant" },
            new[] { "Teilprozess 2", "Anfrage erstellen" },
            new[] { "Teilprozess 2", "Angebotsprüfung" },
            new[] { "Teilprozess 2", "Angebot verhandeln" },
            new[] { "Teilprozess 2", "Lieferantenauswahl" },
            new[] { "Teilprozess 2", "Stammdatenpflege" },
            new[] { "Teilprozess 3", "Best. anlegen" },
            new[] { "Teilprozess 3", "Best. versenden" },
            new[] { "Teilprozess 3", "Auftragsbestätigung" },
            new[] { "Teilprozess 3", "Bestellüberwachung" },
            new[] { "Teilprozess 4", "Warenannahme" },
            new[] { "Teilprozess 4", "Ware prüfen" },
            new[] { "Teilprozess 4", "Ware verbuchen" },
            new[] { "Teilprozess 4", "Ware einlagern/verteilen" },
            new[] { "Teilprozess 5", "Rechnungseingang" },
            new[] { "Teilprozess 5", "Rechnung erfassen" },
            new[] { "Teilprozess 5", "Rechnung prüfen" },
            new[] { "Teilprozess 5", "Rechnung buchen" },
            new[] { "Teilprozess 5", "Zahlungsfreigabe" },
            new[] { "Teilprozess 5", "Zahlung" },
        };

        private readonly BlazorHeroContext _db;
        private readonly UserManager<BlazorHeroUser> _userManager;
        private readonly RoleManager<IdentityRole> _roleManager;
        /// <summary>
        /// Supplies AdminUser:Email and AdminUser:Password, used to create the administrator and to
        /// look it up for the project's CreatedBy.
        /// </summary>
        private readonly IConfiguration _configuration;

        public DatabaseSeeder(BlazorHeroContext db, UserManager<BlazorHeroUser> userManager, RoleManager<IdentityRole> roleManager, IConfiguration configuration)
        {
            _db = db;
            _userManager = userManager;
            _roleManager = roleManager;
            _configuration = configuration;
        }

        /// <summary>
        /// A table that already holds any row is skipped as a whole, so seeded rows that were later
        /// deleted or changed are not restored.
        /// </summary>
        public async Task SeedAsync()
        {
            // Must run before the project block, which looks the administrator up by the
            // configured email.
            await SeedAdministratorAsync();

            if (!await _db.vkORGs.AnyAsync())
            {
                // Nothing is saved here; the rows are queued on the context and written by the
                // SaveChangesAsync calls further down.
                _db.vkORGs.AddRange(
                    new vkORG { Id = 1, vkOrgName = "Verkaufsorganisation 1" },
                    new vkORG { Id = 2, vkOrgName = "Verkaufsorganisation 2" });
            }

            if (!await _db.HourlyRates.AnyAsync())
            {
                // Ids 1 to 5 hold the default rates. The test project's TeilManValue1 to 5 repeat
                // these TeilDefValue amounts in the same order, and its Sm fields use 45, 55, 60,
                // 40 and 50 for the steps of Teilprozess 1 to 5.
                _db.HourlyRates.AddRange(
                    new HourlyRate { Id = 1, TeilDefValue = 45m, TeilDefValueRN = 48m },
                    new HourlyRate { Id = 2, TeilDefValue = 55m, TeilDefValueRN = 58m },
                    new HourlyRate { Id = 3, TeilDefValue = 60m, TeilDefValueRN = 64m },
                    new HourlyRate { Id = 4, TeilDefValue = 40m, TeilDefValueRN = 42m },
                    new HourlyRate { Id = 5, TeilDefValue = 50m, TeilDefValueRN = 53m });
            }

            if (!await _db.DetailsNEEMDIs.AnyAsync())
            {
                // Ids follow the array order, so index 0 (Teilprozess 1, Bedarfsermittlung)
                // becomes Id 1 and the last pair (Teilprozess 5, Zahlung) becomes Id 25.
                // Reordering ProcessSteps therefore renumbers every row. All steps get the same
                // NE, EM and DI values.
                _db.DetailsNEEMDIs.AddRange(ProcessSteps.Select((step, index) => new DetailsNEEMDI
                {
                    Id = index + 1,
                    SubProcess = step[0],
                    ProcessStep = step[1],
                    NEValue = 10m,
                    EMValue = 6m,
                    DIValue = 2m,
                    NEValueRN = 12m,
                    EMValueRN = 7m,
                    DIValueRN = 3m
                }));
            }

            if (!await _db.SubBranches.AnyAsync())
            {
                _db.SubBranches.AddRange(
                    new SubBranche { Id = 1, SubBrancheName = "Industrie" },
                    new SubBranche { Id = 2, SubBrancheName = "Handel" },
                    new SubBranche { Id = 3, SubBrancheName = "Dienstleistung" });
            }

            if (!await _db.Branches.AnyAsync())
            {
                // SubBrancheId values point at the three SubBranches above. Id 28 does not follow
                // 1 to 4 because the test project refers to that key.
                _db.Branches.AddRange(
                    new Branche { Id = 1, BrancheName = "Maschinenbau", SubBrancheId = 1 },
                    new Branche { Id = 2, BrancheName = "Elektrotechnik", SubBrancheId = 1 },
                    new Branche { Id = 3, BrancheName = "Großhandel", SubBrancheId = 2 },
                    new Branche { Id = 4, BrancheName = "Logistik", SubBrancheId = 3 },
                    new Branche { Id = 28, BrancheName = "Sonstige", SubBrancheId = 3 });
            }

            if (!await _db.Produktkategorien.AnyAsync())
            {
                _db.Produktkategorien.AddRange(
                    new Produktkategorie { Id = 1, KategorieName = "C-Teile" },
                    new Produktkategorie { Id = 2, KategorieName = "Werkzeuge" },
                    new Produktkategorie { Id = 3, KategorieName = "Arbeitsschutz" });
            }

            if (!await _db.AutomatenArten.AnyAsync())
            {
                // Ids 1 to 3 are the values passed as automatenArtId to the components below.
                _db.AutomatenArten.AddRange(
                    new AutomatenArten { Id = 1, Name = "Ausgabeautomat" },
                    new AutomatenArten { Id = 2, Name = "Schranksystem" },
                    new AutomatenArten { Id = 3, Name = "Behältersystem" });
            }

            if (!await _db.SystemkomponentenArten.AnyAsync())
            {
                // Ids 1 to 6 are the values passed as artId to the components below.
                _db.SystemkomponentenArten.AddRange(
                    new SystemkomponentenArten { Id = 1, Name = "Lagerung" },
                    new SystemkomponentenArten { Id = 2, Name = "RFID" },
                    new SystemkomponentenArten { Id = 3, Name = "Scanner" },
                    new SystemkomponentenArten { Id = 4, Name = "Software" },
                    new SystemkomponentenArten { Id = 5, Name = "Service" },
                    new SystemkomponentenArten { Id = 6, Name = "Geräte" });
            }

            if (!await _db.Systemkomponenten.AnyAsync())
            {
                // Ids are fixed and not contiguous (23, 47 to 62, 99). The arguments are id, name,
                // art, Automat type, price and the read-only flag. For example, Komponente(51,
                // "Scanner bis 2", 6, 2, 300m, true) gives a read-only component of art 6 (Geräte)
                // for Automat type 2 (Schranksystem) at 300, with an RN price of 330.
                _db.Systemkomponenten.AddRange(
                    Komponente(23, "Logistikaufschlag", 1, 1, 5m),
                    Komponente(47, "Handlesegerät bis 2", 6, 1, 400m, true),
                    Komponente(48, "Handlesegerät 3 bis 5", 6, 1, 700m, true),
                    Komponente(49, "Handlesegerät 6 bis 9", 6, 1, 1000m, true),
                    Komponente(50, "Handlesegerät ab 10", 6, 1, 1300m, true),
                    Komponente(51, "Scanner bis 2", 6, 2, 300m, true),
                    Komponente(52, "Scanner 3 bis 5", 6, 2, 550m, true),
                    Komponente(53, "Scanner 6 bis 9", 6, 2, 800m, true),
                    Komponente(54, "Scanner ab 10", 6, 2, 1050m, true),
                    Komponente(55, "Einrichtung", 6, 3, 250m, true),
                    Komponente(56, "Wartung", 6, 3, 20m, true),
                    Komponente(57, "Anzahl Geräte", 5, 3, 1m),
                    Komponente(58, "Eigene Wartung", 5, 3, 1m),
                    Komponente(59, "Menge", 6, 3, 1m),
                    Komponente(60, "RFID Behälter", 2, 3, 15m),
                    Komponente(61, "RFID Behälter Stopper", 2, 3, 5m),
                    Komponente(62, "Etikettierung", 3, 2, 500m),
                    Komponente(99, "Zubehör", 6, 3, 75m, true));
            }

            // The project that the menu's test links open by id 24.
            if (!await _db.Projects.AnyAsync())
            {
                // References Produktkategorie 1, Branche 28 and SubBranche 3, which matches
                // Branche 28's own SubBrancheId. DpB values are 10 for every step, Sm values
                // follow the hourly rate of each Teilprozess, and the Ber_ fields use 5, 1 and 40
                // across the four storage activities.
                var project = new Project
                {
                    Id = 24,
                    SAP_Kundennummer = 24,
                    Company = "Testprojekt",
                    Man_PLZ = 10115,
                    ProduktkategorieId = 1,
                    BrancheId = 28,
                    SubBrancheId = 3,
                    Manuell_Bestellung = 100,
                    Manuell_PeriodeBestellung = PerBes.Stk,
                    Manuell_Klassifizierung = Klassifizierung.nicht_einheitlich,
                    Manuell_Einkaufsvolumen = 10000m,
                    Manuell_Sonderbeschaffung = 0m,
                    TeilManValue1 = 45m, TeilManValue2 = 55m, TeilManValue3 = 60m, TeilManValue4 = 40m, TeilManValue5 = 50m,
                    DpBBedarfsermittlung = 10m, DpBBestandspruefung = 10m, DpBBedarfsanfrage = 10m, DpBBedarfspruefung = 10m, DpBBedarfsfreigabe = 10m,
                    SmBedarfsermittlung = 45m, SmBestandspruefung = 45m, SmBedarfsanfrage = 45m, SmBedarfspruefung = 45m, SmBedarfsfreigabe = 45m,
                    DpBLieferantenauswahl = 10m, DpBAnfrage = 10m, DpBAngebotspruefung = 10m, DpBAngebot = 10m, DpBLieferantenauswahlZwei = 10m, DpBStammdatenpflege = 10m,
                    SmLieferantenauswahl = 55m, SmAnfrage = 55m, SmAngebotspruefung = 55m, SmAngebot = 55m, SmLieferantenauswahlZwei = 55m, SmStammdatenpflege = 55m,
                    DpBBest = 10m, DpBBestversenden = 10m, DpBAuftragsbestaetigung = 10m, DpBBestellueberwachung = 10m,
                    SmBest = 60m, SmBestversenden = 60m, SmAuftragsbestaetigung = 60m, SmBestellueberwachung = 60m,
                    DpBWarenannahme = 10m, DpBWarepruefen = 10m, DpBWareverbuchen = 10m, DpBWareeinver = 10m,
                    SmWarenannahme = 40m, SmWarepruefen = 40m, SmWareverbuchen = 40m, SmWareeinver = 40m,
                    DpBRechnungseingang = 10m, DpBRechnungserf = 10m, DpBRechnungsprf = 10m, DpBRechnungbuchen = 10m, DpBZahlungsfreigabe = 10m, DpBZahlung = 10m,
                    SmRechnungseingang = 50m, SmRechnungserf = 50m, SmRechnungsprf = 50m, SmRechnungbuchen = 50m, SmZahlungsfreigabe = 50m, SmZahlung = 50m,
                    Lag_Lagerraeume = 100m, Lag_Lagervorraete = 100m, Lag_Lagerverwaltung = 100m,
                    Ber_DpB_Man_Auslagern = 5m, Ber_DpB_Man_Kommissionierung = 5m, Ber_DpB_Man_Innerbetrieb = 5m, Ber_DpB_Man_Wareeinlagern = 5m,
                    Ber_DpB_Proz_Auslagern = 1m, Ber_DpB_Proz_Kommissionierung = 1m, Ber_DpB_Proz_Innerbetrieb = 1m, Ber_DpB_Proz_Wareeinlagern = 1m,
                    Ber_Std_Man_Auslagern = 40m, Ber_Std_Man_Kommissionierung = 40m, Ber_Std_Man_Innerbetrieb = 40m, Ber_Std_Man_Wareeinlagern = 40m
                };
                _db.Projects.Add(project);
                // This save also writes every row queued above. The lookup that follows relies on
                // SeedAdministratorAsync having created a user with the configured email.
                await _db.SaveChangesAsync();
                // Saving stamps CreatedBy with the signed-in user, and there is none here.
                project.CreatedBy = (await _userManager.FindByEmailAsync(_configuration["AdminUser:Email"])).Id;
            }

            // Writes the rows queued for the other tables and the CreatedBy value set on the
            // tracked project.
            await _db.SaveChangesAsync();
            // Runs after the save so that MAX(Id) sees the seeded rows. On later runs it sets each
            // sequence to the current highest Id, so the next generated Id is that value plus one.
            await _db.Database.ExecuteSqlRawAsync(ResetSequences);
        }

        /// <summary>
        /// Creates the role and the user only when they are missing. Permission claims are added
        /// only when the role is created, so permissions registered later are not added to an
        /// existing role.
        /// </summary>
        private async Task SeedAdministratorAsync()
        {
            var role = await _roleManager.FindByNameAsync(AdministratorRole);
            if (role == null)
            {
                role = new IdentityRole(AdministratorRole);
                await _roleManager.CreateAsync(role);
                foreach (var permission in Permissions.GetRegisteredPermissions())
                {
                    // One claim of type Permission per registered permission name, which gives the
                    // role every permission the application registers.
                    await _roleManager.AddClaimAsync(role, new Claim("Permission", permission));
                }
            }

            var email = _configuration["AdminUser:Email"];
            // The email doubles as the user name and is marked confirmed, and vkOrgId 1 refers to
            // the vkORG seeded with Id 1.
            if (await _userManager.FindByEmailAsync(email) == null)
            {
                var user = new BlazorHeroUser { UserName = email, Email = email, EmailConfirmed = true, vkOrgId = 1 };
                await _userManager.CreateAsync(user, _configuration["AdminUser:Password"]);
                await _userManager.AddToRoleAsync(user, AdministratorRole);
            }
        }

        /// <summary>
        /// Builds one component whose name also serves as Bezeichnung, with a WISArtikel of "WIS-"
        /// plus the id, so id 47 gives "WIS-47". Version is always 1, and the RN price is the
        /// default price times 1.1, so 400 becomes 440.0. readOnly defaults to false.
        /// </summary>
        private static Systemkomponenten Komponente(int id, string name, int artId, int automatenArtId, decimal price, bool readOnly = false)
        {
            return new Systemkomponenten
            {
                Id = id,
                Version = 1,
                Name = name,
                Bezeichnung = name,
                WISArtikel = "WIS-" + id,
                SystemkomponentenArtenId = artId,
                AutomatenArtenId = automatenArtId,
                DefaultPrice = price,
                RNDefaultPrice = price * 1.1m,
                ItemReadOnly = readOnly
            };
        }
    }
}
