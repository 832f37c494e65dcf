/*
 * Builds the whole PostgreSQL schema for BlazorHeroContext in one step. Up creates the Identity
 * tables, the catalog tables and the project tables, then adds the indexes, and Down drops all of
 * them again. Tables are created parents first, because each CreateTable declares its foreign keys
 * inline and the table it points to must already exist; for the same reason Down drops child
 * tables first. Every catalog table has a CreatedBy text column, which
 * BlazorHeroContext.SaveChangesAsync fills when an auditable entity is added. Columns follow the
 * Npgsql type mapping: decimal becomes numeric, int becomes integer and string becomes text, and
 * nullable CLR types become nullable columns.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using Processcostv3.Infrastructure.Contexts;

#nullable disable

namespace Processcostv3.Infrastructure.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(BlazorHeroContext))]
    [Migration("20231114111538_NullableDecimal")]
    public partial class NullableDecimal : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // AspNetRoles depends on nothing, so it comes first. Its string Id is a text key
            // supplied by the application, not generated by the database.
            migrationBuilder.CreateTable(
                name: "AspNetRoles",
                columns: table => new
                {
                    Id = table.Column<string>(type: "text", nullable: false),
                    Name = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    NormalizedName = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    ConcurrencyStamp = table.Column<string>(type: "text", nullable: true)
                },
                constraints: table =>
                {
                    // The role Id is the only key here; role names are made unique by the
                    // RoleNameIndex created further down.
                    table.PrimaryKey("PK_AspNetRoles", x => x.Id);
                });

            // AspNetUsers holds the Identity user columns plus vkOrgId, a nullable integer that
            // this migration gives no foreign key or index, so the database does not check it
            // against vkORGs.
            migrationBuilder.CreateTable(
                name: "AspNetUsers",
                columns: table => new
                {
                    Id = table.Column<string>(type: "text", nullable: false),
                    vkOrgId = table.Column<int>(type: "integer", nullable: true),
                    UserName = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    NormalizedUserName = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    Email = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    NormalizedEmail = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    EmailConfirmed = table.Column<bool>(type: "boolean", nullable: false),
                    PasswordHash = table.Column<string>(type: "text", nullable: true),
                    SecurityStamp = table.Column<string>(type: "text", nullable: true),
                    ConcurrencyStamp = table.Column<string>(type: "text", nullable: true),
                    PhoneNumber = table.Column<string>(type: "text", nullable: true),
                    PhoneNumberConfirmed = table.Column<bool>(type: "boolean", nullable: false),
                    TwoFactorEnabled = table.Column<bool>(type: "boolean", nullable: false),
                    LockoutEnd = table.Column<DateTimeOffset>(type: "timestamp with time zone", nullable: true),
                    LockoutEnabled = table.Column<bool>(type: "boolean", nullable: false),
                    AccessFailedCount = table.Column<int>(type: "integer", nullable: false)
                },
                constraints: table =>
                {
                    // The user Id is the primary key. User names and emails are indexed separately
                    // below, and only the normalized user name is unique.
                    table.PrimaryKey("PK_AspNetUsers", x => x.Id);
                });

            // IdentityByDefaultColumn makes Id a PostgreSQL identity column that is generated by
            // default: the database assigns the next value unless an insert gives one explicitly.
            // AutomatenArten must exist before Systemkomponenten, which points to it.
            migrationBuilder.CreateTable(
                name: "AutomatenArten",
                columns: table => new
                {
                    Id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    Name = table.Column<string>(type: "text", nullable: true),
                    CreatedBy = table.Column<string>(type: "text", nullable: true)
                },
                constraints: table =>
                {
                    // The primary key is the single identity Id, the same pattern every catalog
                    // table below follows.
                    table.PrimaryKey("PK_AutomatenArten", x => x.Id);
                });

            // DetailsNEEMDIs stands alone, with no foreign keys to or from it. Its six numeric
            // value columns are not nullable and have no default in this migration, so every
            // insert must give all six.
            migrationBuilder.CreateTable(
                name: "DetailsNEEMDIs",
                columns: table => new
                {
                    Id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    SubProcess = table.Column<string>(type: "text", nullable: true),
                    ProcessStep = table.Column<string>(type: "text", nullable: true),
                    NEValue = table.Column<decimal>(type: "numeric", nullable: false),
                    EMValue = table.Column<decimal>(type: "numeric", nullable: false),
                    DIValue = table.Column<decimal>(type: "numeric", nullable: false),
                    NEValueRN = table.Column<decimal>(type: "numeric", nullable: false),
                    EMValueRN = table.Column<decimal>(type: "numeric", nullable: false),
                    DIValueRN = table.Column<decimal>(type: "numeric", nullable: false),
                    CreatedBy = table.Column<string>(type: "text", nullable: true)
                },
                constraints: table =>
                {
                    // No other table points to DetailsNEEMDIs, so it can sit anywhere in the order
                    // of Up and Down.
                    table.PrimaryKey("PK_DetailsNEEMDIs", x => x.Id);
                });

            // HourlyRates is another standalone table, with two non-nullable numeric values and no
            // relations.
            migrationBuilder.CreateTable(
                name: "HourlyRates",
                columns: table => new
                {
                    Id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    TeilDefValue = table.Column<decimal>(type: "numeric", nullable: false),
                    TeilDefValueRN = table.Column<decimal>(type: "numeric", nullable: false),
                    CreatedBy = table.Column<string>(type: "text", nullable: true)
                },
                constraints: table =>
                {
                    // As with DetailsNEEMDIs, no other table points here, so Down can drop it at
                    // any point.
                    table.PrimaryKey("PK_HourlyRates", x => x.Id);
                });

            // Produktkategorien must exist before Projects, whose ProduktkategorieId foreign key
            // points here.
            migrationBuilder.CreateTable(
                name: "Produktkategorien",
                columns: table => new
                {
                    Id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    KategorieName = table.Column<string>(type: "text", nullable: true),
                    CreatedBy = table.Column<string>(type: "text", nullable: true)
                },
                constraints: table =>
                {
                    // Deleting a row here cascades to every Projects row that uses it, and from
                    // those rows on to ProjectSyskomps.
                    table.PrimaryKey("PK_Produktkategorien", x => x.Id);
                });

            // PSkomps has no Id column and no identity. Rows are identified only by the pair of
            // ProjectId and SystemkomponentenId, which matches the HasKey call in
            // BlazorHeroContext.OnModelCreating.
            migrationBuilder.CreateTable(
                name: "PSkomps",
                columns: table => new
                {
                    ProjectId = table.Column<int>(type: "integer", nullable: false),
                    SystemkomponentenId = table.Column<int>(type: "integer", nullable: false),
                    Value = table.Column<decimal>(type: "numeric", nullable: false),
                    CreatedBy = table.Column<string>(type: "text", nullable: true)
                },
                constraints: table =>
                {
                    // The composite key allows at most one Value per project and component pair;
                    // inserting (5, 12) twice fails on the second insert. No foreign keys are
                    // declared, so the database does not check the two ids against Projects or
                    // Systemkomponenten.
                    table.PrimaryKey("PK_PSkomps", x => new { x.ProjectId, x.SystemkomponentenId });
                });

            // SubBranches is created before Branches and Projects, because both have a required
            // foreign key to it.
            migrationBuilder.CreateTable(
                name: "SubBranches",
                columns: table => new
                {
                    Id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    SubBrancheName = table.Column<string>(type: "text", nullable: true),
                    CreatedBy = table.Column<string>(type: "text", nullable: true)
                },
                constraints: table =>
                {
                    // A SubBranche delete cascades along two paths: directly to Projects through
                    // SubBrancheId, and to Branches, whose deletion cascades to Projects again.
                    table.PrimaryKey("PK_SubBranches", x => x.Id);
                });

            // SystemkomponentenArten must come before Systemkomponenten, which points to it.
            migrationBuilder.CreateTable(
                name: "SystemkomponentenArten",
                columns: table => new
                {
                    Id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    Name = table.Column<string>(type: "text", nullable: true),
                    CreatedBy = table.Column<string>(type: "text", nullable: true)
                },
                constraints: table =>
                {
                    // Removing a type here removes every Systemkomponenten row of that type
                    // through the cascading key, and with them their ProjectSyskomps rows.
                    table.PrimaryKey("PK_SystemkomponentenArten", x => x.Id);
                });

            // vkORGs holds an identity Id, vkOrgName and CreatedBy, and no foreign key points to
            // it or from it.
            migrationBuilder.CreateTable(
                name: "vkORGs",
                columns: table => new
                {
                    Id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    vkOrgName = table.Column<string>(type: "text", nullable: true),
                    CreatedBy = table.Column<string>(type: "text", nullable: true)
                },
                constraints: table =>
                {
                    // Since no constraint points here, this table can be dropped in any order.
                    table.PrimaryKey("PK_vkORGs", x => x.Id);
                });

            // AspNetRoleClaims is created after AspNetRoles, because its RoleId foreign key needs
            // the parent table.
            migrationBuilder.CreateTable(
                name: "AspNetRoleClaims",
                columns: table => new
                {
                    Id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    RoleId = table.Column<string>(type: "text", nullable: false),
                    ClaimType = table.Column<string>(type: "text", nullable: true),
                    ClaimValue = table.Column<string>(type: "text", nullable: true)
                },
                constraints: table =>
                {
                    // Each claim gets its own identity Id, so the same claim type and value can
                    // appear several times for one role.
                    table.PrimaryKey("PK_AspNetRoleClaims", x => x.Id);
                    // Cascade delete removes a role's claims when the role row is deleted.
                    table.ForeignKey(
                        name: "FK_AspNetRoleClaims_AspNetRoles_RoleId",
                        column: x => x.RoleId,
                        principalTable: "AspNetRoles",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // AspNetUserClaims follows the same layout as the role claim table but belongs to
            // AspNetUsers, which must already exist.
            migrationBuilder.CreateTable(
                name: "AspNetUserClaims",
                columns: table => new
                {
                    Id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    UserId = table.Column<string>(type: "text", nullable: false),
                    ClaimType = table.Column<string>(type: "text", nullable: true),
                    ClaimValue = table.Column<string>(type: "text", nullable: true)
                },
                constraints: table =>
                {
                    // As with role claims, the key does not stop the same claim from being stored
                    // twice for one user.
                    table.PrimaryKey("PK_AspNetUserClaims", x => x.Id);
                    // Deleting a user deletes that user's claims.
                    table.ForeignKey(
                        name: "FK_AspNetUserClaims_AspNetUsers_UserId",
                        column: x => x.UserId,
                        principalTable: "AspNetUsers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // AspNetUserLogins links external login providers to users and has no surrogate Id.
            migrationBuilder.CreateTable(
                name: "AspNetUserLogins",
                columns: table => new
                {
                    LoginProvider = table.Column<string>(type: "text", nullable: false),
                    ProviderKey = table.Column<string>(type: "text", nullable: false),
                    ProviderDisplayName = table.Column<string>(type: "text", nullable: true),
                    UserId = table.Column<string>(type: "text", nullable: false)
                },
                constraints: table =>
                {
                    // The provider and its key together identify a login, so one external account
                    // maps to at most one user, while one user can have several logins.
                    table.PrimaryKey("PK_AspNetUserLogins", x => new { x.LoginProvider, x.ProviderKey });
                    // A user's logins are removed along with the user.
                    table.ForeignKey(
                        name: "FK_AspNetUserLogins_AspNetUsers_UserId",
                        column: x => x.UserId,
                        principalTable: "AspNetUsers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // AspNetUserRoles is the join table between users and roles, so both parent tables
            // must be created first.
            migrationBuilder.CreateTable(
                name: "AspNetUserRoles",
                columns: table => new
                {
                    UserId = table.Column<string>(type: "text", nullable: false),
                    RoleId = table.Column<string>(type: "text", nullable: false)
                },
                constraints: table =>
                {
                    // The key on UserId then RoleId stops a user from holding the same role twice
                    // and serves lookups by user; lookups by role use the separate RoleId index
                    // created below.
                    table.PrimaryKey("PK_AspNetUserRoles", x => new { x.UserId, x.RoleId });
                    // Deleting a role removes its assignments but leaves the users in place.
                    table.ForeignKey(
                        name: "FK_AspNetUserRoles_AspNetRoles_RoleId",
                        column: x => x.RoleId,
                        principalTable: "AspNetRoles",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a user removes that user's role assignments but leaves the roles in
                    // place.
                    table.ForeignKey(
                        name: "FK_AspNetUserRoles_AspNetUsers_UserId",
                        column: x => x.UserId,
                        principalTable: "AspNetUsers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // AspNetUserTokens stores named token values for each user and login provider.
            migrationBuilder.CreateTable(
                name: "AspNetUserTokens",
                columns: table => new
                {
                    UserId = table.Column<string>(type: "text", nullable: false),
                    LoginProvider = table.Column<string>(type: "text", nullable: false),
                    Name = table.Column<string>(type: "text", nullable: false),
                    Value = table.Column<string>(type: "text", nullable: true)
                },
                constraints: table =>
                {
                    // There is one value per user, provider and name, so a second insert with the
                    // same three values fails on the key.
                    table.PrimaryKey("PK_AspNetUserTokens", x => new { x.UserId, x.LoginProvider, x.Name });
                    // Tokens are deleted when their user is deleted.
                    table.ForeignKey(
                        name: "FK_AspNetUserTokens_AspNetUsers_UserId",
                        column: x => x.UserId,
                        principalTable: "AspNetUsers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Branches is created after SubBranches and before Projects, since it sits between
            // them in the chain of foreign keys.
            migrationBuilder.CreateTable(
                name: "Branches",
                columns: table => new
                {
                    Id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    BrancheName = table.Column<string>(type: "text", nullable: true),
                    SubBrancheId = table.Column<int>(type: "integer", nullable: false),
                    CreatedBy = table.Column<string>(type: "text", nullable: true)
                },
                constraints: table =>
                {
                    // Each branch has one identity Id; BrancheName is not unique at the database
                    // level.
                    table.PrimaryKey("PK_Branches", x => x.Id);
                    // SubBrancheId is required, so every branch belongs to exactly one sub-branch,
                    // and removing that sub-branch removes the branch.
                    table.ForeignKey(
                        name: "FK_Branches_SubBranches_SubBrancheId",
                        column: x => x.SubBrancheId,
                        principalTable: "SubBranches",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Systemkomponenten needs both AutomatenArten and SystemkomponentenArten to exist
            // already, because of its two required foreign keys.
            migrationBuilder.CreateTable(
                name: "Systemkomponenten",
                columns: table => new
                {
                    Id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    Version = table.Column<int>(type: "integer", nullable: false),
                    Name = table.Column<string>(type: "text", nullable: true),
                    AutomatenArtenId = table.Column<int>(type: "integer", nullable: false),
                    WISArtikel = table.Column<string>(type: "text", nullable: true),
                    Bezeichnung = table.Column<string>(type: "text", nullable: true),
                    WISPFEP = table.Column<decimal>(type: "numeric", nullable: false),
                    DefaultPrice = table.Column<decimal>(type: "numeric", nullable: false),
                    RNDefaultPrice = table.Column<decimal>(type: "numeric", nullable: false),
                    SystemkomponentenArtenId = table.Column<int>(type: "integer", nullable: false),
                    ItemReadOnly = table.Column<bool>(type: "boolean", nullable: false),
                    CreatedBy = table.Column<string>(type: "text", nullable: true)
                },
                constraints: table =>
                {
                    // The identity Id is the key; Version and Name have no uniqueness constraint
                    // here, so several rows can share a name or a version.
                    table.PrimaryKey("PK_Systemkomponenten", x => x.Id);
                    // A component is deleted along with its AutomatenArten row.
                    table.ForeignKey(
                        name: "FK_Systemkomponenten_AutomatenArten_AutomatenArtenId",
                        column: x => x.AutomatenArtenId,
                        principalTable: "AutomatenArten",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // The constraint name ends in ~ because it is cut to 63 characters, the
                    // PostgreSQL limit on identifier length. FK_, the two table names and the
                    // shortened column name give 3 + 17 + 1 + 22 + 1 + 18 + 1 = 63 characters. Any
                    // code that refers to this constraint by name must use the shortened form.
                    table.ForeignKey(
                        name: "FK_Systemkomponenten_SystemkomponentenArten_SystemkomponentenA~",
                        column: x => x.SystemkomponentenArtenId,
                        principalTable: "SystemkomponentenArten",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Projects is created after Branches, Produktkategorien and SubBranches, because it
            // points to all three. Manuell_PeriodeBestellung and Manuell_Klassifizierung are
            // non-null integers that hold enum values. TeilManValue1 to TeilManValue5 are the only
            // non-null numeric cost columns, and every other numeric column here is nullable.
            migrationBuilder.CreateTable(
                name: "Projects",
                columns: table => new
                {
                    Id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    SAP_Kundennummer = table.Column<int>(type: "integer", nullable: true),
                    Company = table.Column<string>(type: "text", nullable: true),
                    Man_PLZ = table.Column<int>(type: "integer", nullable: true),
                    Man_Unternehmensgroesse = table.Column<string>(type: "text", nullable: true),
                    ProduktkategorieId = table.Column<int>(type: "integer", nullable: false),
                    BrancheId = table.Column<int>(type: "integer", nullable: false),
                    SubBrancheId = table.Column<int>(type: "integer", nullable: false),
                    Manuell_Bestellung = table.Column<int>(type: "integer", nullable: true),
                    Manuell_PeriodeBestellung = table.Column<int>(type: "integer", nullable: false),
                    Manuell_Klassifizierung = table.Column<int>(type: "integer", nullable: false),
                    Manuell_Einkaufsvolumen = table.Column<decimal>(type: "numeric", nullable: true),
                    Manuell_Sonderbeschaffung = table.Column<decimal>(type: "numeric", nullable: true),
                    TeilManValue1 = table.Column<decimal>(type: "numeric", nullable: false),
                    TeilManValue2 = table.Column<decimal>(type: "numeric", nullable: false),
                    TeilManValue3 = table.Column<decimal>(type: "numeric", nullable: false),
                    TeilManValue4 = table.Column<decimal>(type: "numeric", nullable: false),
                    TeilManValue5 = table.Column<decimal>(type: "numeric", nullable: false),
                    DpBBedarfsermittlung = table.Column<decimal>(type: "numeric", nullable: true),
                    DpBBestandspruefung = table.Column<decimal>(type: "numeric", nullable: true),
                    DpBBedarfsanfrage = table.Column<decimal>(type: "numeric", nullable: true),
                    DpBBedarfspruefung = table.Column<decimal>(type: "numeric", nullable: true),
                    DpBBedarfsfreigabe = table.Column<decimal>(type: "numeric", nullable: true),
                    SmBedarfsermittlung = table.Column<decimal>(type: "numeric", nullable: true),
                    SmBestandspruefung = table.Column<decimal>(type: "numeric", nullable: true),
                    SmBedarfsanfrage = table.Column<decimal>(type: "numeric", nullable: true),
                    SmBedarfspruefung = table.Column<decimal>(type: "numeric", nullable: true),
                    SmBedarfsfreigabe = table.Column<decimal>(type: "numeric", nullable: true),
                    DpBLieferantenauswahl = table.Column<decimal>(type: "numeric", nullable: true),
                    DpBAnfrage = table.Column<decimal>(type: "numeric", nullable: true),
                    DpBAngebotspruefung = table.Column<decimal>(type: "numeric", nullable: true),
                    DpBAngebot = table.Column<decimal>(type: "numeric", nullable: true),
                    DpBLieferantenauswahlZwei = table.Column<decimal>(type: "numeric", nullable: true),
                    DpBStammdatenpflege = table.Column<decimal>(type: "numeric", nullable: true),
                    SmLieferantenauswahl = table.Column<decimal>(type: "numeric", nullable: true),
                    SmAnfrage = table.Column<decimal>(type: "numeric", nullable: true),
                    SmAngebotspruefung = table.Column<decimal>(type: "numeric", nullable: true),
                    SmAngebot = table.Column<decimal>(type: "numeric", nullable: true),
                    SmLieferantenauswahlZwei = table.Column<decimal>(type: "numeric", nullable: true),
                    SmStammdatenpflege = table.Column<decimal>(type: "numeric", nullable: true),
                    DpBBest = table.Column<decimal>(type: "numeric", nullable: true),
                    DpBBestversenden = table.Column<decimal>(type: "numeric", nullable: true),
                    DpBAuftragsbestaetigung = table.Column<decimal>(type: "numeric", nullable: true),
                    DpBBestellueberwachung = table.Column<decimal>(type: "numeric", nullable: true),
                    SmBest = table.Column<decimal>(type: "numeric", nullable: true),
                    SmBestversenden = table.Column<decimal>(type: "numeric", nullable: true),
                    SmAuftragsbestaetigung = table.Column<decimal>(type: "numeric", nullable: true),
                    SmBestellueberwachung = table.Column<decimal>(type: "numeric", nullable: true),
                    DpBWarenannahme = table.Column<decimal>(type: "numeric", nullable: true),
                    DpBWarepruefen = table.Column<decimal>(type: "numeric", nullable: true),
                    DpBWareverbuchen = table.Column<decimal>(type: "numeric", nullable: true),
                    DpBWareeinver = table.Column<decimal>(type: "numeric", nullable: true),
                    SmWarenannahme = table.Column<decimal>(type: "numeric", nullable: true),
                    SmWarepruefen = table.Column<decimal>(type: "numeric", nullable: true),
                    SmWareverbuchen = table.Column<decimal>(type: "numeric", nullable: true),
                    SmWareeinver = table.Column<decimal>(type: "numeric", nullable: true),
                    DpBRechnungseingang = table.Column<decimal>(type: "numeric", nullable: true),
                    DpBRechnungserf = table.Column<decimal>(type: "numeric", nullable: true),
                    DpBRechnungsprf = table.Column<decimal>(type: "numeric", nullable: true),
                    DpBRechnungbuchen = table.Column<decimal>(type: "numeric", nullable: true),
                    DpBZahlungsfreigabe = table.Column<decimal>(type: "numeric", nullable: true),
                    DpBZahlung = table.Column<decimal>(type: "numeric", nullable: true),
                    SmRechnungseingang = table.Column<decimal>(type: "numeric", nullable: true),
                    SmRechnungserf = table.Column<decimal>(type: "numeric", nullable: true),
                    SmRechnungsprf = table.Column<decimal>(type: "numeric", nullable: true),
                    SmRechnungbuchen = table.Column<decimal>(type: "numeric", nullable: true),
                    SmZahlungsfreigabe = table.Column<decimal>(type: "numeric", nullable: true),
                    SmZahlung = table.Column<decimal>(type: "numeric", nullable: true),
                    Lag_Lagerraeume = table.Column<decimal>(type: "numeric", nullable: true),
                    Lag_Lagervorraete = table.Column<decimal>(type: "numeric", nullable: true),
                    Lag_Lagerverwaltung = table.Column<decimal>(type: "numeric", nullable: true),
                    Ber_DpB_Man_Auslagern = table.Column<decimal>(type: "numeric", nullable: true),
                    Ber_DpB_Man_Kommissionierung = table.Column<decimal>(type: "numeric", nullable: true),
                    Ber_DpB_Man_Innerbetrieb = table.Column<decimal>(type: "numeric", nullable: true),
                    Ber_DpB_Man_Wareeinlagern = table.Column<decimal>(type: "numeric", nullable: true),
                    Ber_DpB_Proz_Auslagern = table.Column<decimal>(type: "numeric", nullable: true),
                    Ber_DpB_Proz_Kommissionierung = table.Column<decimal>(type: "numeric", nullable: true),
                    Ber_DpB_Proz_Innerbetrieb = table.Column<decimal>(type: "numeric", nullable: true),
                    Ber_DpB_Proz_Wareeinlagern = table.Column<decimal>(type: "numeric", nullable: true),
                    Ber_Std_Man_Auslagern = table.Column<decimal>(type: "numeric", nullable: true),
                    Ber_Std_Man_Kommissionierung = table.Column<decimal>(type: "numeric", nullable: true),
                    Ber_Std_Man_Innerbetrieb = table.Column<decimal>(type: "numeric", nullable: true),
                    Ber_Std_Man_Wareeinlagern = table.Column<decimal>(type: "numeric", nullable: true),
                    CreatedBy = table.Column<string>(type: "text", nullable: true)
                },
                constraints: table =>
                {
                    // Id is an identity key. Customer number and company have no uniqueness
                    // constraint, so several projects can share them.
                    table.PrimaryKey("PK_Projects", x => x.Id);
                    // Deleting a branch deletes its projects.
                    table.ForeignKey(
                        name: "FK_Projects_Branches_BrancheId",
                        column: x => x.BrancheId,
                        principalTable: "Branches",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a product category deletes its projects.
                    table.ForeignKey(
                        name: "FK_Projects_Produktkategorien_ProduktkategorieId",
                        column: x => x.ProduktkategorieId,
                        principalTable: "Produktkategorien",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // This gives Projects a second cascade path from SubBranches, besides the one
                    // through Branches; PostgreSQL accepts more than one cascade path into the
                    // same table.
                    table.ForeignKey(
                        name: "FK_Projects_SubBranches_SubBrancheId",
                        column: x => x.SubBrancheId,
                        principalTable: "SubBranches",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // ProjectSyskomps comes last among the tables in Up, because it points to both
            // Projects and Systemkomponenten.
            migrationBuilder.CreateTable(
                name: "ProjectSyskomps",
                columns: table => new
                {
                    Id = table.Column<int>(type: "integer", nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    ProjectId = table.Column<int>(type: "integer", nullable: false),
                    SystemkomponentenId = table.Column<int>(type: "integer", nullable: false),
                    Value = table.Column<decimal>(type: "numeric", nullable: false),
                    CreatedBy = table.Column<string>(type: "text", nullable: true)
                },
                constraints: table =>
                {
                    // Unlike PSkomps, the key here is a surrogate identity Id, so the same project
                    // and component pair can be stored in more than one row.
                    table.PrimaryKey("PK_ProjectSyskomps", x => x.Id);
                    // Rows are deleted along with their project.
                    table.ForeignKey(
                        name: "FK_ProjectSyskomps_Projects_ProjectId",
                        column: x => x.ProjectId,
                        principalTable: "Projects",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Rows are also deleted when their system component is deleted, including
                    // through the cascade from AutomatenArten or SystemkomponentenArten.
                    table.ForeignKey(
                        name: "FK_ProjectSyskomps_Systemkomponenten_SystemkomponentenId",
                        column: x => x.SystemkomponentenId,
                        principalTable: "Systemkomponenten",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The remaining statements add indexes once all tables exist. PostgreSQL does not
            // index foreign key columns by itself, so each foreign key column gets an index here
            // for joins and for the lookups a cascade delete needs.
            migrationBuilder.CreateIndex(
                name: "IX_AspNetRoleClaims_RoleId",
                table: "AspNetRoleClaims",
                column: "RoleId");

            // This index is unique on NormalizedName, so two roles cannot share a normalized name.
            // Rows whose NormalizedName is null do not clash, because PostgreSQL treats nulls as
            // distinct in unique indexes.
            migrationBuilder.CreateIndex(
                name: "RoleNameIndex",
                table: "AspNetRoles",
                column: "NormalizedName",
                unique: true);

            // Supports loading all claims of one user.
            migrationBuilder.CreateIndex(
                name: "IX_AspNetUserClaims_UserId",
                table: "AspNetUserClaims",
                column: "UserId");

            // The login key starts with LoginProvider, so finding a user's logins needs this
            // separate UserId index.
            migrationBuilder.CreateIndex(
                name: "IX_AspNetUserLogins_UserId",
                table: "AspNetUserLogins",
                column: "UserId");

            // Covers queries by role, which the UserId-first primary key of AspNetUserRoles cannot
            // serve.
            migrationBuilder.CreateIndex(
                name: "IX_AspNetUserRoles_RoleId",
                table: "AspNetUserRoles",
                column: "RoleId");

            // EmailIndex is not unique, so the schema allows two users with the same normalized
            // email.
            migrationBuilder.CreateIndex(
                name: "EmailIndex",
                table: "AspNetUsers",
                column: "NormalizedEmail");

            // This index is unique on NormalizedUserName: a second user with the same normalized
            // name is rejected, while null names can repeat.
            migrationBuilder.CreateIndex(
                name: "UserNameIndex",
                table: "AspNetUsers",
                column: "NormalizedUserName",
                unique: true);

            // Speeds up finding the branches of a sub-branch, which the cascade delete from
            // SubBranches also needs.
            migrationBuilder.CreateIndex(
                name: "IX_Branches_SubBrancheId",
                table: "Branches",
                column: "SubBrancheId");

            // The three Projects indexes match its three foreign keys, one index for each column.
            migrationBuilder.CreateIndex(
                name: "IX_Projects_BrancheId",
                table: "Projects",
                column: "BrancheId");

            // Used when a product category is deleted and its projects must be found for the
            // cascade.
            migrationBuilder.CreateIndex(
                name: "IX_Projects_ProduktkategorieId",
                table: "Projects",
                column: "ProduktkategorieId");

            // Used for the direct cascade from SubBranches to Projects.
            migrationBuilder.CreateIndex(
                name: "IX_Projects_SubBrancheId",
                table: "Projects",
                column: "SubBrancheId");

            // ProjectSyskomps gets one index for each foreign key column, and this one also serves
            // reading all values of one project.
            migrationBuilder.CreateIndex(
                name: "IX_ProjectSyskomps_ProjectId",
                table: "ProjectSyskomps",
                column: "ProjectId");

            // Lets a component delete find its ProjectSyskomps rows without scanning the whole
            // table.
            migrationBuilder.CreateIndex(
                name: "IX_ProjectSyskomps_SystemkomponentenId",
                table: "ProjectSyskomps",
                column: "SystemkomponentenId");

            // Indexes the AutomatenArten link of Systemkomponenten.
            migrationBuilder.CreateIndex(
                name: "IX_Systemkomponenten_AutomatenArtenId",
                table: "Systemkomponenten",
                column: "AutomatenArtenId");

            // Indexes the SystemkomponentenArten link; this is the last statement of Up.
            migrationBuilder.CreateIndex(
                name: "IX_Systemkomponenten_SystemkomponentenArtenId",
                table: "Systemkomponenten",
                column: "SystemkomponentenArtenId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down first drops the tables that nothing else points to: the Identity child tables,
            // DetailsNEEMDIs, HourlyRates, ProjectSyskomps, PSkomps and vkORGs. PostgreSQL refuses
            // to drop a table while another table's foreign key still points to it, so this order
            // matters.
            migrationBuilder.DropTable(
                name: "AspNetRoleClaims");

            // User claims must be dropped before AspNetUsers.
            migrationBuilder.DropTable(
                name: "AspNetUserClaims");

            // Logins must be dropped before AspNetUsers.
            migrationBuilder.DropTable(
                name: "AspNetUserLogins");

            // User roles point to both users and roles, so they are dropped before either parent
            // table.
            migrationBuilder.DropTable(
                name: "AspNetUserRoles");

            // Tokens are the last child table of AspNetUsers.
            migrationBuilder.DropTable(
                name: "AspNetUserTokens");

            // This is a standalone table, so its place in the order does not matter.
            migrationBuilder.DropTable(
                name: "DetailsNEEMDIs");

            // This is a standalone table as well.
            migrationBuilder.DropTable(
                name: "HourlyRates");

            // ProjectSyskomps is dropped before Projects and Systemkomponenten, the two tables it
            // points to.
            migrationBuilder.DropTable(
                name: "ProjectSyskomps");

            // PSkomps has no foreign keys, so it could be dropped at any point.
            migrationBuilder.DropTable(
                name: "PSkomps");

            // No constraint points to vkORGs.
            migrationBuilder.DropTable(
                name: "vkORGs");

            // All child tables of AspNetRoles are gone by now, so it can be dropped.
            migrationBuilder.DropTable(
                name: "AspNetRoles");

            // All child tables of AspNetUsers are gone by now, so it can be dropped; this deletes
            // every account.
            migrationBuilder.DropTable(
                name: "AspNetUsers");

            // Projects is dropped after ProjectSyskomps and before its three parent tables.
            migrationBuilder.DropTable(
                name: "Projects");

            // Systemkomponenten is dropped after ProjectSyskomps and before AutomatenArten and
            // SystemkomponentenArten.
            migrationBuilder.DropTable(
                name: "Systemkomponenten");

            // Branches must be dropped after Projects and before SubBranches.
            migrationBuilder.DropTable(
                name: "Branches");

            // Produktkategorien has no dependents once Projects is gone.
            migrationBuilder.DropTable(
                name: "Produktkategorien");

            // AutomatenArten has no dependents once Systemkomponenten is gone.
            migrationBuilder.DropTable(
                name: "AutomatenArten");

            // SystemkomponentenArten has no dependents once Systemkomponenten is gone.
            migrationBuilder.DropTable(
                name: "SystemkomponentenArten");

            // SubBranches is dropped last, because both Branches and Projects pointed to it.
            // Dropping a table also drops its indexes, so no DropIndex calls are needed.
            migrationBuilder.DropTable(
                name: "SubBranches");
        }
    }
}
