/*
 * Defines the request that carries one project's master data, five part-hour values and a long
 * list of nullable process figures, and the MediatR handler that saves it. Handle picks create or
 * update from Id alone. Create maps the command onto a new Project entity, overrides selected
 * fields, adds the entity and commits. Update loads the stored entity, merges the command into it
 * field by field, and commits. A part-hour value of 0 is replaced by a default that GetPartValues
 * reads from the HourlyRate row with the matching key (1 to 5). All reads, writes and the single
 * Commit go through the one injected unit of work.
 */
using AutoMapper;
using MediatR;
using Microsoft.Extensions.Localization;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Domain.Entities.Catalog;
using Processcostv3.Domain.Enums;
using Processcostv3.Shared.Wrapper;
using System.ComponentModel.DataAnnotations;
using System.Threading;
using System.Threading.Tasks;

namespace Processcostv3.Application.Features.Project.Commands.AddEdit
{
    /// <summary>
    /// Request to create or update a project. Id 0 means create, and any other value means update
    /// the stored project with that key. The handler returns the saved project's key.
    /// </summary>
    public class AddEditProjectsCommand : IRequest<Result<int>>
    {
        /// <summary>
        /// A nonzero Id is used as the lookup key. If no stored project has that key, the handler
        /// returns the "Project Not Found" failure and creates nothing.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Required only marks the nullable keys for validation. In the update branch, 0 also means
        /// "keep the stored value".
        /// </summary>
        [Required]
        public int? SAP_Kundennummer { get; set; }
        /// <summary>
        /// On update, only null keeps the stored company, because the merge uses ??. An empty
        /// string is not null, so it overwrites the stored name.
        /// </summary>
        [Required]
        public string Company { get; set; }
        /// <summary>
        /// The update merge compares this with 0, so 0 keeps the stored value and null stores null.
        /// On create, the value comes only from the mapping, because the handler does not assign
        /// it.
        /// </summary>
        [Required]
        public int? Man_PLZ { get; set; }
        /// <summary>
        /// Follows the same ?? rule as Company on update. On create it comes only from the mapping.
        /// </summary>
        public string Man_Unternehmensgroesse { get; set; }
        /// <summary>
        /// The handler never reads the three name properties. Whatever reaches the entity from them
        /// on create comes through the mapping, and on update they are not applied.
        /// </summary>
        public string KategorieName { get; set; }
        /// <summary>
        /// This key is not a nullable type, so an omitted value arrives as 0. On update, 0 keeps
        /// the stored category. On create, it is taken only from the mapping.
        /// </summary>
        public int ProduktkategorieId { get; set; }
        public string BrancheName { get; set; }
        /// <summary>
        /// The handler treats 0 differently in each branch. On create, 0 becomes 28, for example
        /// BrancheId = 0 stores 28 and BrancheId = 5 stores 5. On update, 0 keeps the stored
        /// industry.
        /// </summary>
        public int BrancheId { get; set; }
        public string SubBrancheName { get; set; }
        /// <summary>
        /// On create and on update alike, 0 keeps the entity's current value. On create that value
        /// is the mapped one, and on update it is the stored one.
        /// </summary>
        public int SubBrancheId { get; set; }
        public int? Manuell_Bestellung { get; set; }
        /// <summary>
        /// These two enums are compared with 0 on update, so the member whose value is 0 can never
        /// replace a stored value through this command.
        /// </summary>
        public PerBes Manuell_PeriodeBestellung { get; set; }
        public Klassifizierung Manuell_Klassifizierung { get; set; }
        /// <summary>
        /// On update, 0 keeps the stored volume and null clears it. Manuell_Sonderbeschaffung,
        /// below it, has no such rule and is always overwritten.
        /// </summary>
        public decimal? Manuell_Einkaufsvolumen { get; set; }
        public decimal? Manuell_Sonderbeschaffung { get; set; }


        //Teilmentwicklungsstunden
        public decimal TeilManValue1 { get; set; }
        public decimal TeilManValue2 { get; set; }
        public decimal TeilManValue3 { get; set; }
        public decimal TeilManValue4 { get; set; }
        public decimal TeilManValue5 { get; set; }

        //Prozessdaten
        public decimal? DpBBedarfsermittlung { get; set; }
        public decimal? DpBBestandspruefung { get; set; }
        public decimal? DpBBedarfsanfrage { get; set; }
        public decimal? DpBBedarfspruefung { get; set; }
        public decimal? DpBBedarfsfreigabe { get; set; }
        public decimal? SmBedarfsermittlung { get; set; }
        public decimal? SmBestandspruefung { get; set; }
        public decimal? SmBedarfsanfrage { get; set; }
        public decimal? SmBedarfspruefung { get; set; }
        public decimal? SmBedarfsfreigabe { get; set; }
        public decimal? DpBLieferantenauswahl { get; set; }
        public decimal? DpBAnfrage { get; set; }
        public decimal? DpBAngebotspruefung { get; set; }
        public decimal? DpBAngebot { get; set; }
        public decimal? DpBLieferantenauswahlZwei { get; set; }
        public decimal? DpBStammdatenpflege { get; set; }
        public decimal? SmLieferantenauswahl { get; set; }
        public decimal? SmAnfrage { get; set; }
        public decimal? SmAngebotspruefung { get; set; }
        public decimal? SmAngebot { get; set; }
        public decimal? SmLieferantenauswahlZwei { get; set; }
        public decimal? SmStammdatenpflege { get; set; }
        public decimal? DpBBest { get; set; }
        public decimal? DpBBestversenden { get; set; }
        public decimal? DpBAuftragsbestaetigung { get; set; }
        public decimal? DpBBestellueberwachung { get; set; }
        public decimal? SmBest { get; set; }
        public decimal? SmBestversenden { get; set; }
        public decimal? SmAuftragsbestaetigung { get; set; }
        public decimal? SmBestellueberwachung { get; set; }
        public decimal? DpBWarenannahme { get; set; }
        public decimal? DpBWarepruefen { get; set; }
        public decimal? DpBWareverbuchen { get; set; }
        public decimal? DpBWareeinver { get; set; }
        public decimal? SmWarenannahme { get; set; }
        public decimal? SmWarepruefen { get; set; }
        public decimal? SmWareverbuchen { get; set; }
        public decimal? SmWareeinver { get; set; }
        public decimal? DpBRechnungseingang { get; set; }
        public decimal? DpBRechnungserf { get; set; }
        public decimal? DpBRechnungsprf { get; set; }
        public decimal? DpBRechnungbuchen { get; set; }
        public decimal? DpBZahlungsfreigabe { get; set; }
        public decimal? DpBZahlung { get; set; }
        public decimal? SmRechnungseingang { get; set; }
        public decimal? SmRechnungserf { get; set; }
        public decimal? SmRechnungsprf { get; set; }
        public decimal? SmRechnungbuchen { get; set; }
        public decimal? SmZahlungsfreigabe { get; set; }
        public decimal? SmZahlung { get; set; }
        /// <summary>
        /// The three storage figures follow the same rule as the process data: they are copied
        /// verbatim and a null overwrites.
        /// </summary>
        public decimal? Lag_Lagerraeume { get; set; }
        public decimal? Lag_Lagervorraete { get; set; }
        public decimal? Lag_Lagerverwaltung { get; set; }
        /// <summary>
        /// The handler assigns the twelve Ber_ figures in a different order than they are declared
        /// here. Each one is a plain independent copy, so the order has no effect.
        /// </summary>
        public decimal? Ber_DpB_Man_Auslagern { get; set; }
        public decimal? Ber_DpB_Man_Kommissionierung { get; set; }
        public decimal? Ber_DpB_Man_Innerbetrieb { get; set; }
        public decimal? Ber_DpB_Man_Wareeinlagern { get; set; }
        public decimal? Ber_DpB_Proz_Auslagern { get; set; }
        public decimal? Ber_DpB_Proz_Kommissionierung { get; set; }
        public decimal? Ber_DpB_Proz_Innerbetrieb { get; set; }
        public decimal? Ber_DpB_Proz_Wareeinlagern { get; set; }
        public decimal? Ber_Std_Man_Auslagern { get; set; }
        public decimal? Ber_Std_Man_Kommissionierung { get; set; }
        public decimal? Ber_Std_Man_Innerbetrieb { get; set; }
        public decimal? Ber_Std_Man_Wareeinlagern { get; set; }
    }

    /// <summary>
    /// Handles both creating and updating a project. AutoMapper fills the new entity, and the
    /// explicit assignments below then override the mapped values.
    /// </summary>
    internal class AddEditProjectsCommandHandler : IRequestHandler<AddEditProjectsCommand, Result<int>>
    {
        /// <summary>
        /// AddEditProjectsCommandHandler.Handle uses the mapper only in the create branch, to build
        /// the new entity before the overrides.
        /// </summary>
        private readonly IMapper _mapper;
        /// <summary>
        /// This one unit of work serves Handle and both lookup helpers. The HourlyRate reads
        /// therefore share it with the project write that the later Commit saves.
        /// </summary>
        private readonly IUnitOfWork<int> _unitOfWork;
        /// <summary>
        /// It supplies the three result messages by key: "Project Saved", "Project Updated!" and
        /// "Project Not Found".
        /// </summary>
        private IStringLocalizer<AddEditProjectsCommandHandler> _localizer;
        public AddEditProjectsCommandHandler(IMapper mapper, IUnitOfWork<int> unitOfWork, IStringLocalizer<AddEditProjectsCommandHandler> localizer)
        {
            _mapper = mapper;
            _unitOfWork = unitOfWork;
            _localizer = localizer;
        }

        /// <summary>
        /// The branch is chosen only by Id == 0. Each branch saves with a single Commit, so the
        /// changes below are persisted together or not at all.
        /// </summary>
        public async Task<Result<int>> Handle(AddEditProjectsCommand command, CancellationToken cancellationToken)
        {
            // Only exactly 0 creates. A negative Id takes the update branch and is looked up like
            // any other key.
            if (command.Id == 0)
            {
                // The mapper runs first so that every field without an explicit assignment still
                // comes from the command.
                var project = _mapper.Map<Domain.Entities.Catalog.Project>(command);

                // When no industry is given, 28 is stored in place of 0. When no sub-industry is
                // given, the mapped value is kept.
                project.BrancheId = command.BrancheId == 0 ? 28 : command.BrancheId;
                project.SubBrancheId = command.SubBrancheId == 0 ? project.SubBrancheId : command.SubBrancheId;

                // Hier wird als Standardwert übernommen wenn Inpunt null ist
                project.TeilManValue1 = command.TeilManValue1 == 0 ? GetPartValues(1) : command.TeilManValue1;
                project.TeilManValue2 = command.TeilManValue2 == 0 ? GetPartValues(2) : command.TeilManValue2;
                project.TeilManValue3 = command.TeilManValue3 == 0 ? GetPartValues(3) : command.TeilManValue3;
                project.TeilManValue4 = command.TeilManValue4 == 0 ? GetPartValues(4) : command.TeilManValue4;
                project.TeilManValue5 = command.TeilManValue5 == 0 ? GetPartValues(5) : command.TeilManValue5;
                // These assignments replace whatever the mapping put into the same properties with
                // the command's own values, null included. Fields that are not listed here keep
                // the mapped value.
                project.DpBBedarfsermittlung = command.DpBBedarfsermittlung;
                project.DpBBestandspruefung = command.DpBBestandspruefung;
                project.DpBBedarfsanfrage = command.DpBBedarfsanfrage;
                project.DpBBedarfspruefung = command.DpBBedarfspruefung;
                project.DpBBedarfsfreigabe = command.DpBBedarfsfreigabe;
                project.SmBedarfsermittlung = command.SmBedarfsermittlung;
                project.SmBestandspruefung = command.SmBestandspruefung;
                project.SmBedarfsanfrage = command.SmBedarfsanfrage;
                project.SmBedarfspruefung = command.SmBedarfspruefung;
                project.SmBedarfsfreigabe = command.SmBedarfsfreigabe;
                project.DpBLieferantenauswahl = command.DpBLieferantenauswahl;
                project.DpBAnfrage = command.DpBAnfrage;
                project.DpBAngebotspruefung = command.DpBAngebotspruefung;
                project.DpBAngebot = command.DpBAngebot;
                project.DpBLieferantenauswahlZwei = command.DpBLieferantenauswahlZwei;
                project.DpBStammdatenpflege = command.DpBStammdatenpflege;
                project.SmLieferantenauswahl = command.SmLieferantenauswahl;
                project.SmAnfrage = command.SmAnfrage;
                project.SmAngebotspruefung = command.SmAngebotspruefung;
                project.SmAngebot = command.SmAngebot;
                project.SmLieferantenauswahlZwei = command.SmLieferantenauswahlZwei;
                project.SmStammdatenpflege = command.SmStammdatenpflege;
                project.DpBBest = command.DpBBest;
                project.DpBBestversenden = command.DpBBestversenden;
                project.DpBAuftragsbestaetigung = command.DpBAuftragsbestaetigung;
                project.DpBBestellueberwachung = command.DpBBestellueberwachung;
                project.SmBest = command.SmBest;
                project.SmBestversenden = command.SmBestversenden;
                project.SmAuftragsbestaetigung = command.SmAuftragsbestaetigung;
                project.SmBestellueberwachung = command.SmBestellueberwachung;
                project.DpBWarenannahme = command.DpBWarenannahme;
                project.DpBWarepruefen = command.DpBWarepruefen;
                project.DpBWareverbuchen = command.DpBWareverbuchen;
                project.DpBWareeinver = command.DpBWareeinver;
                project.SmWarenannahme = command.SmWarenannahme;
                project.SmWarepruefen = command.SmWarepruefen;
                project.SmWareverbuchen = command.SmWareverbuchen;
                project.SmWareeinver = command.SmWareeinver;
                project.DpBRechnungseingang = command.DpBRechnungseingang;
                project.DpBRechnungserf = command.DpBRechnungserf;
                project.DpBRechnungsprf = command.DpBRechnungsprf;
                project.DpBRechnungbuchen = command.DpBRechnungbuchen;
                project.DpBZahlungsfreigabe = command.DpBZahlungsfreigabe;
                project.DpBZahlung = command.DpBZahlung;
                project.SmRechnungseingang = command.SmRechnungseingang;
                project.SmRechnungserf = command.SmRechnungserf;
                project.SmRechnungsprf = command.SmRechnungsprf;
                project.SmRechnungbuchen = command.SmRechnungbuchen;
                project.SmZahlungsfreigabe = command.SmZahlungsfreigabe;
                project.SmZahlung = command.SmZahlung;
                project.Lag_Lagerraeume = command.Lag_Lagerraeume;
                project.Lag_Lagervorraete = command.Lag_Lagervorraete;
                project.Lag_Lagerverwaltung = command.Lag_Lagerverwaltung;
                project.Ber_DpB_Man_Auslagern = command.Ber_DpB_Man_Auslagern;
                project.Ber_DpB_Proz_Auslagern = command.Ber_DpB_Proz_Auslagern;
                project.Ber_Std_Man_Auslagern = command.Ber_Std_Man_Auslagern;
                project.Ber_DpB_Man_Kommissionierung = command.Ber_DpB_Man_Kommissionierung;
                project.Ber_DpB_Proz_Kommissionierung = command.Ber_DpB_Proz_Kommissionierung;
                project.Ber_Std_Man_Kommissionierung = command.Ber_Std_Man_Kommissionierung;
                project.Ber_DpB_Man_Innerbetrieb = command.Ber_DpB_Man_Innerbetrieb;
                project.Ber_DpB_Proz_Innerbetrieb = command.Ber_DpB_Proz_Innerbetrieb;
                project.Ber_Std_Man_Innerbetrieb = command.Ber_Std_Man_Innerbetrieb;
                project.Ber_DpB_Man_Wareeinlagern = command.Ber_DpB_Man_Wareeinlagern;
                project.Ber_DpB_Proz_Wareeinlagern = command.Ber_DpB_Proz_Wareeinlagern;
                project.Ber_Std_Man_Wareeinlagern = command.Ber_Std_Man_Wareeinlagern;


                // The Id is read only after Commit, once the store has assigned it to the new
                // entity.
                await _unitOfWork.Repository<Domain.Entities.Catalog.Project>().AddAsync(project);
                await _unitOfWork.Commit(cancellationToken);
                // The returned key is the one the entity holds after Commit, which is the value
                // just stored.
                return await Result<int>.SuccessAsync(project.Id, _localizer["Project Saved"]);
            }
            else
            {
                // A missing project yields a failed Result rather than an exception.
                var project = await _unitOfWork.Repository<Domain.Entities.Catalog.Project>().GetByIdAsync(command.Id);
                if (project != null)
                {
                    // For these fields, 0 or null means "keep the stored value". A nullable field
                    // sent as null is also assigned as given, because null == 0 is false. For
                    // example, Man_PLZ = null stores null, while Man_PLZ = 0 keeps the old value.
                    project.SAP_Kundennummer = command.SAP_Kundennummer == 0 ? project.SAP_Kundennummer : command.SAP_Kundennummer;
                    // A null Company keeps the stored name, and any non-null string replaces it.
                    project.Company = command.Company ?? project.Company;
                    project.Man_PLZ = command.Man_PLZ == 0 ? project.Man_PLZ : command.Man_PLZ;
                    project.Man_Unternehmensgroesse = command.Man_Unternehmensgroesse ?? project.Man_Unternehmensgroesse;
                    project.ProduktkategorieId = command.ProduktkategorieId == 0 ? project.ProduktkategorieId : command.ProduktkategorieId;
                    project.SubBrancheId = command.SubBrancheId == 0 ? project.SubBrancheId : command.SubBrancheId;
                    // BrancheId uses the keep-on-0 rule here, not the 28 default used on create.
                    // An update can therefore never change the industry to 28 by sending 0.
                    project.BrancheId = command.BrancheId == 0 ? project.BrancheId : command.BrancheId;
                    // For Manuell_Bestellung, a value of 0 keeps the stored one and null clears
                    // it. For the two enums, only member value 0 keeps the stored one.
                    project.Manuell_Bestellung = command.Manuell_Bestellung == 0 ? project.Manuell_Bestellung : command.Manuell_Bestellung;
                    // Manuell_Einkaufsvolumen is a nullable decimal, so only the value 0 keeps the
                    // stored figure. A null clears it.
                    project.Manuell_Einkaufsvolumen = command.Manuell_Einkaufsvolumen == 0 ? project.Manuell_Einkaufsvolumen : command.Manuell_Einkaufsvolumen;
                    project.Manuell_Klassifizierung = command.Manuell_Klassifizierung == 0 ? project.Manuell_Klassifizierung : command.Manuell_Klassifizierung;
                    project.Manuell_PeriodeBestellung = command.Manuell_PeriodeBestellung == 0 ? project.Manuell_PeriodeBestellung : command.Manuell_PeriodeBestellung;
                    // Unlike the fields above, this one is always overwritten, so 0 and null are
                    // both stored as given.
                    project.Manuell_Sonderbeschaffung = command.Manuell_Sonderbeschaffung;

                    //Hier wird als Standardwert übernommen wenn Inpunt null ist
                    project.TeilManValue1 = command.TeilManValue1 == 0 ? GetPartValues(1) : command.TeilManValue1;
                    project.TeilManValue2 = command.TeilManValue2 == 0 ? GetPartValues(2) : command.TeilManValue2;
                    project.TeilManValue3 = command.TeilManValue3 == 0 ? GetPartValues(3) : command.TeilManValue3;
                    project.TeilManValue4 = command.TeilManValue4 == 0 ? GetPartValues(4) : command.TeilManValue4;
                    project.TeilManValue5 = command.TeilManValue5 == 0 ? GetPartValues(5) : command.TeilManValue5;
                    // As in the create branch, every process figure from here on overwrites the
                    // stored one. A client that sends a partial command therefore clears every
                    // figure it leaves null.
                    project.DpBBedarfsermittlung = command.DpBBedarfsermittlung;
                    project.DpBBestandspruefung = command.DpBBestandspruefung;
                    project.DpBBedarfsanfrage = command.DpBBedarfsanfrage;
                    project.DpBBedarfspruefung = command.DpBBedarfspruefung;
                    project.DpBBedarfsfreigabe = command.DpBBedarfsfreigabe;
                    project.SmBedarfsermittlung = command.SmBedarfsermittlung;
                    project.SmBestandspruefung = command.SmBestandspruefung;
                    project.SmBedarfsanfrage = command.SmBedarfsanfrage;
                    project.SmBedarfspruefung = command.SmBedarfspruefung;
                    project.SmBedarfsfreigabe = command.SmBedarfsfreigabe;
                    project.DpBLieferantenauswahl = command.DpBLieferantenauswahl;
                    project.DpBAnfrage = command.DpBAnfrage;
                    project.DpBAngebotspruefung = command.DpBAngebotspruefung;
                    project.DpBAngebot = command.DpBAngebot;
                    project.DpBLieferantenauswahlZwei = command.DpBLieferantenauswahlZwei;
                    project.DpBStammdatenpflege = command.DpBStammdatenpflege;
                    project.SmLieferantenauswahl = command.SmLieferantenauswahl;
                    project.SmAnfrage = command.SmAnfrage;
                    project.SmAngebotspruefung = command.SmAngebotspruefung;
                    project.SmAngebot = command.SmAngebot;
                    project.SmLieferantenauswahlZwei = command.SmLieferantenauswahlZwei;
                    project.SmStammdatenpflege = command.SmStammdatenpflege;
                    project.DpBBest = command.DpBBest;
                    project.DpBBestversenden = command.DpBBestversenden;
                    project.DpBAuftragsbestaetigung = command.DpBAuftragsbestaetigung;
                    project.DpBBestellueberwachung = command.DpBBestellueberwachung;
                    project.SmBest = command.SmBest;
                    project.SmBestversenden = command.SmBestversenden;
                    project.SmAuftragsbestaetigung = command.SmAuftragsbestaetigung;
                    project.SmBestellueberwachung = command.SmBestellueberwachung;
                    project.DpBWarenannahme = command.DpBWarenannahme;
                    project.DpBWarepruefen = command.DpBWarepruefen;
                    project.DpBWareverbuchen = command.DpBWareverbuchen;
                    project.DpBWareeinver = command.DpBWareeinver;
                    project.SmWarenannahme = command.SmWarenannahme;
                    project.SmWarepruefen = command.SmWarepruefen;
                    project.SmWareverbuchen = command.SmWareverbuchen;
                    project.SmWareeinver = command.SmWareeinver;
                    project.DpBRechnungseingang = command.DpBRechnungseingang;
                    project.DpBRechnungserf = command.DpBRechnungserf;
                    project.DpBRechnungsprf = command.DpBRechnungsprf;
                    project.DpBRechnungbuchen = command.DpBRechnungbuchen;
                    project.DpBZahlungsfreigabe = command.DpBZahlungsfreigabe;
                    project.DpBZahlung = command.DpBZahlung;
                    project.SmRechnungseingang = command.SmRechnungseingang;
                    project.SmRechnungserf = command.SmRechnungserf;
                    project.SmRechnungsprf = command.SmRechnungsprf;
                    project.SmRechnungbuchen = command.SmRechnungbuchen;
                    project.SmZahlungsfreigabe = command.SmZahlungsfreigabe;
                    project.SmZahlung = command.SmZahlung;
                    project.Lag_Lagerraeume = command.Lag_Lagerraeume;
                    project.Lag_Lagervorraete = command.Lag_Lagervorraete;
                    project.Lag_Lagerverwaltung = command.Lag_Lagerverwaltung;
                    project.Ber_DpB_Man_Auslagern = command.Ber_DpB_Man_Auslagern;
                    project.Ber_DpB_Proz_Auslagern = command.Ber_DpB_Proz_Auslagern;
                    project.Ber_Std_Man_Auslagern = command.Ber_Std_Man_Auslagern;
                    project.Ber_DpB_Man_Kommissionierung = command.Ber_DpB_Man_Kommissionierung;
                    project.Ber_DpB_Proz_Kommissionierung = command.Ber_DpB_Proz_Kommissionierung;
                    project.Ber_Std_Man_Kommissionierung = command.Ber_Std_Man_Kommissionierung;
                    project.Ber_DpB_Man_Innerbetrieb = command.Ber_DpB_Man_Innerbetrieb;
                    project.Ber_DpB_Proz_Innerbetrieb = command.Ber_DpB_Proz_Innerbetrieb;
                    project.Ber_Std_Man_Innerbetrieb = command.Ber_Std_Man_Innerbetrieb;
                    project.Ber_DpB_Man_Wareeinlagern = command.Ber_DpB_Man_Wareeinlagern;
                    project.Ber_DpB_Proz_Wareeinlagern = command.Ber_DpB_Proz_Wareeinlagern;
                    project.Ber_Std_Man_Wareeinlagern = command.Ber_Std_Man_Wareeinlagern;



                    // The entity was loaded through the same unit of work, and UpdateAsync marks
                    // it for saving. The following Commit writes every merged field together.
                    await _unitOfWork.Repository<Domain.Entities.Catalog.Project>().UpdateAsync(project);
                    await _unitOfWork.Commit(cancellationToken);

                    // The returned key equals command.Id, because the merge never assigns Id.
                    return await Result<int>.SuccessAsync(project.Id, _localizer["Project Updated!"]);
                }
                else
                {
                    // This failure is returned before any field is merged or anything is
                    // committed, so the store is left unchanged.
                    return await Result<int>.FailAsync(_localizer["Project Not Found"]);
                }
            }
        }

        /// <summary>
        /// Returns the default part-hour value for slot id. Handle calls it with 1 to 5, one call
        /// for each TeilManValue sent as 0. It needs an HourlyRate row whose key equals id.
        /// </summary>
        public decimal GetPartValues(int id)
        {
            // The name is plural, but this is a single pending lookup by key, not a list.
            var hourlyRates = _unitOfWork.Repository<Domain.Entities.Catalog.HourlyRate>().GetByIdAsync(id);

            // Reading Result blocks the calling thread until the lookup completes, even though the
            // caller is the async Handle.
            return hourlyRates.Result.TeilDefValue;
        }

        /// <summary>
        /// Picks one value from the DetailsNEEMDI row with key id. A Classification of 1, 2 or 3
        /// selects NEValue, EMValue or DIValue. Any other number returns 0 without reading the
        /// row's values. The lookup is awaited synchronously, like GetPartValues.
        /// </summary>
        public decimal GetNEEMDIValues(int id, int classification)
        {
            // Only the row's key and the classification decide the value: for example,
            // GetNEEMDIValues(4, 2) returns the EMValue of row 4.
            var detailsNEEMDIs = _unitOfWork.Repository<Domain.Entities.Catalog.DetailsNEEMDI>().GetByIdAsync(id);
            // Starting at 0 gives the result for any classification outside 1 to 3. In that case
            // the pending lookup is never read.
            decimal detailValue = 0;
            switch (classification)
            {
                case 1:
                    detailValue = detailsNEEMDIs.Result.NEValue;
                    break;
                case 2:
                    detailValue = detailsNEEMDIs.Result.EMValue;
                    break;
                case 3:
                    detailValue = detailsNEEMDIs.Result.DIValue;
                    break;
            }
            // The value is returned as read from the row, with no rounding or scaling.
            return detailValue;
        }
    }
}
