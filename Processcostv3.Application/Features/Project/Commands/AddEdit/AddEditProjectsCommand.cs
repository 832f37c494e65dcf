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
        public int Id { get; set; }
        /// <summary>
        /// Required only marks the nullable keys for validation. In the update branch, 0 also means
        /// "keep the stored value".
        /// </summary>
        [Required]
        public int? SAP_Kundennummer { get; set; }
        [Required]
        public string Company { get; set; }
        [Required]
        public int? Man_PLZ { get; set; }
        public string Man_Unternehmensgroesse { get; set; }
        public string KategorieName { get; set; }
        public int ProduktkategorieId { get; set; }
        public string BrancheName { get; set; }
        public int BrancheId { get; set; }
        public string SubBrancheName { get; set; }
        public int SubBrancheId { get; set; }
        public int? Manuell_Bestellung { get; set; }
        public PerBes Manuell_PeriodeBestellung { get; set; }
        public Klassifizierung Manuell_Klassifizierung { get; set; }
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
        public decimal? Lag_Lagerraeume { get; set; }
        public decimal? Lag_Lagervorraete { get; set; }
        public decimal? Lag_Lagerverwaltung { get; set; }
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
        private readonly IMapper _mapper;
        private readonly IUnitOfWork<int> _unitOfWork;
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
            if (command.Id == 0)
            {
                // The mapper runs first so that every field without an explicit assignment still
                // comes from the command.
                var product = _mapper.Map<Domain.Entities.Catalog.Project>(command);

                // When no industry is given, 28 is stored in place of 0. When no sub-industry is
                // given, the mapped value is kept.
                product.BrancheId = command.BrancheId == 0 ? 28 : command.BrancheId;
                product.SubBrancheId = command.SubBrancheId == 0 ? product.SubBrancheId : command.SubBrancheId;

                // Hier wird als Standardwert übernommen wenn Inpunt null ist
                product.TeilManValue1 = command.TeilManValue1 == 0 ? GetPartValues(1) : command.TeilManValue1;
                product.TeilManValue2 = command.TeilManValue2 == 0 ? GetPartValues(2) : command.TeilManValue2;
                product.TeilManValue3 = command.TeilManValue3 == 0 ? GetPartValues(3) : command.TeilManValue3;
                product.TeilManValue4 = command.TeilManValue4 == 0 ? GetPartValues(4) : command.TeilManValue4;
                product.TeilManValue5 = command.TeilManValue5 == 0 ? GetPartValues(5) : command.TeilManValue5;
                product.DpBBedarfsermittlung = command.DpBBedarfsermittlung;
                product.DpBBestandspruefung = command.DpBBestandspruefung;
                product.DpBBedarfsanfrage = command.DpBBedarfsanfrage;
                product.DpBBedarfspruefung = command.DpBBedarfspruefung;
                product.DpBBedarfsfreigabe = command.DpBBedarfsfreigabe;
                product.SmBedarfsermittlung = command.SmBedarfsermittlung;
                product.SmBestandspruefung = command.SmBestandspruefung;
                product.SmBedarfsanfrage = command.SmBedarfsanfrage;
                product.SmBedarfspruefung = command.SmBedarfspruefung;
                product.SmBedarfsfreigabe = command.SmBedarfsfreigabe;
                product.DpBLieferantenauswahl = command.DpBLieferantenauswahl;
                product.DpBAnfrage = command.DpBAnfrage;
                product.DpBAngebotspruefung = command.DpBAngebotspruefung;
                product.DpBAngebot = command.DpBAngebot;
                product.DpBLieferantenauswahlZwei = command.DpBLieferantenauswahlZwei;
                product.DpBStammdatenpflege = command.DpBStammdatenpflege;
                product.SmLieferantenauswahl = command.SmLieferantenauswahl;
                product.SmAnfrage = command.SmAnfrage;
                product.SmAngebotspruefung = command.SmAngebotspruefung;
                product.SmAngebot = command.SmAngebot;
                product.SmLieferantenauswahlZwei = command.SmLieferantenauswahlZwei;
                product.SmStammdatenpflege = command.SmStammdatenpflege;
                product.DpBBest = command.DpBBest;
                product.DpBBestversenden = command.DpBBestversenden;
                product.DpBAuftragsbestaetigung = command.DpBAuftragsbestaetigung;
                product.DpBBestellueberwachung = command.DpBBestellueberwachung;
                product.SmBest = command.SmBest;
                product.SmBestversenden = command.SmBestversenden;
                product.SmAuftragsbestaetigung = command.SmAuftragsbestaetigung;
                product.SmBestellueberwachung = command.SmBestellueberwachung;
                product.DpBWarenannahme = command.DpBWarenannahme;
                product.DpBWarepruefen = command.DpBWarepruefen;
                product.DpBWareverbuchen = command.DpBWareverbuchen;
                product.DpBWareeinver = command.DpBWareeinver;
                product.SmWarenannahme = command.SmWarenannahme;
                product.SmWarepruefen = command.SmWarepruefen;
                product.SmWareverbuchen = command.SmWareverbuchen;
                product.SmWareeinver = command.SmWareeinver;
                product.DpBRechnungseingang = command.DpBRechnungseingang;
                product.DpBRechnungserf = command.DpBRechnungserf;
                product.DpBRechnungsprf = command.DpBRechnungsprf;
                product.DpBRechnungbuchen = command.DpBRechnungbuchen;
                product.DpBZahlungsfreigabe = command.DpBZahlungsfreigabe;
                product.DpBZahlung = command.DpBZahlung;
                product.SmRechnungseingang = command.SmRechnungseingang;
                product.SmRechnungserf = command.SmRechnungserf;
                product.SmRechnungsprf = command.SmRechnungsprf;
                product.SmRechnungbuchen = command.SmRechnungbuchen;
                product.SmZahlungsfreigabe = command.SmZahlungsfreigabe;
                product.SmZahlung = command.SmZahlung;
                product.Lag_Lagerraeume = command.Lag_Lagerraeume;
                product.Lag_Lagervorraete = command.Lag_Lagervorraete;
                product.Lag_Lagerverwaltung = command.Lag_Lagerverwaltung;
                product.Ber_DpB_Man_Auslagern = command.Ber_DpB_Man_Auslagern;
                product.Ber_DpB_Proz_Auslagern = command.Ber_DpB_Proz_Auslagern;
                product.Ber_Std_Man_Auslagern = command.Ber_Std_Man_Auslagern;
                product.Ber_DpB_Man_Kommissionierung = command.Ber_DpB_Man_Kommissionierung;
                product.Ber_DpB_Proz_Kommissionierung = command.Ber_DpB_Proz_Kommissionierung;
                product.Ber_Std_Man_Kommissionierung = command.Ber_Std_Man_Kommissionierung;
                product.Ber_DpB_Man_Innerbetrieb = command.Ber_DpB_Man_Innerbetrieb;
                product.Ber_DpB_Proz_Innerbetrieb = command.Ber_DpB_Proz_Innerbetrieb;
                product.Ber_Std_Man_Innerbetrieb = command.Ber_Std_Man_Innerbetrieb;
                product.Ber_DpB_Man_Wareeinlagern = command.Ber_DpB_Man_Wareeinlagern;
                product.Ber_DpB_Proz_Wareeinlagern = command.Ber_DpB_Proz_Wareeinlagern;
                product.Ber_Std_Man_Wareeinlagern = command.Ber_Std_Man_Wareeinlagern;


                // The Id is read only after Commit, once the store has assigned it to the new
                // entity.
                await _unitOfWork.Repository<Domain.Entities.Catalog.Project>().AddAsync(product);
                await _unitOfWork.Commit(cancellationToken);
                return await Result<int>.SuccessAsync(product.Id, _localizer["Project Saved"]);
            }
            else
            {
                // A missing project yields a failed Result rather than an exception.
                var product = await _unitOfWork.Repository<Domain.Entities.Catalog.Project>().GetByIdAsync(command.Id);
                if (product != null)
                {
                    // For these fields, 0 or null means "keep the stored value". A nullable field
                    // sent as null is also assigned as given, because null == 0 is false. For
                    // example, Man_PLZ = null stores null, while Man_PLZ = 0 keeps the old value.
                    product.SAP_Kundennummer = command.SAP_Kundennummer == 0 ? product.SAP_Kundennummer : command.SAP_Kundennummer;
                    product.Company = command.Company ?? product.Company;
                    product.Man_PLZ = command.Man_PLZ == 0 ? product.Man_PLZ : command.Man_PLZ;
                    product.Man_Unternehmensgroesse = command.Man_Unternehmensgroesse ?? product.Man_Unternehmensgroesse;
                    product.ProduktkategorieId = command.ProduktkategorieId == 0 ? product.ProduktkategorieId : command.ProduktkategorieId;
                    product.SubBrancheId = command.SubBrancheId == 0 ? product.SubBrancheId : command.SubBrancheId;
                    product.BrancheId = command.BrancheId == 0 ? product.BrancheId : command.BrancheId;
                    // For Manuell_Bestellung, a value of 0 keeps the stored one and null clears
                    // it. For the two enums, only member value 0 keeps the stored one.
                    product.Manuell_Bestellung = command.Manuell_Bestellung == 0 ? product.Manuell_Bestellung : command.Manuell_Bestellung;
                    product.Manuell_Einkaufsvolumen = command.Manuell_Einkaufsvolumen == 0 ? product.Manuell_Einkaufsvolumen : command.Manuell_Einkaufsvolumen;
                    product.Manuell_Klassifizierung = command.Manuell_Klassifizierung == 0 ? product.Manuell_Klassifizierung : command.Manuell_Klassifizierung;
                    product.Manuell_PeriodeBestellung = command.Manuell_PeriodeBestellung == 0 ? product.Manuell_PeriodeBestellung : command.Manuell_PeriodeBestellung;
                    // Unlike the fields above, this one is always overwritten, so 0 and null are
                    // both stored as given.
                    product.Manuell_Sonderbeschaffung = command.Manuell_Sonderbeschaffung;

                    //Hier wird als Standardwert übernommen wenn Inpunt null ist
                    product.TeilManValue1 = command.TeilManValue1 == 0 ? GetPartValues(1) : command.TeilManValue1;
                    product.TeilManValue2 = command.TeilManValue2 == 0 ? GetPartValues(2) : command.TeilManValue2;
                    product.TeilManValue3 = command.TeilManValue3 == 0 ? GetPartValues(3) : command.TeilManValue3;
                    product.TeilManValue4 = command.TeilManValue4 == 0 ? GetPartValues(4) : command.TeilManValue4;
                    product.TeilManValue5 = command.TeilManValue5 == 0 ? GetPartValues(5) : command.TeilManValue5;
                    product.DpBBedarfsermittlung = command.DpBBedarfsermittlung;
                    product.DpBBestandspruefung = command.DpBBestandspruefung;
                    product.DpBBedarfsanfrage = command.DpBBedarfsanfrage;
                    product.DpBBedarfspruefung = command.DpBBedarfspruefung;
                    product.DpBBedarfsfreigabe = command.DpBBedarfsfreigabe;
                    product.SmBedarfsermittlung = command.SmBedarfsermittlung;
                    product.SmBestandspruefung = command.SmBestandspruefung;
                    product.SmBedarfsanfrage = command.SmBedarfsanfrage;
                    product.SmBedarfspruefung = command.SmBedarfspruefung;
                    product.SmBedarfsfreigabe = command.SmBedarfsfreigabe;
                    product.DpBLieferantenauswahl = command.DpBLieferantenauswahl;
                    product.DpBAnfrage = command.DpBAnfrage;
                    product.DpBAngebotspruefung = command.DpBAngebotspruefung;
                    product.DpBAngebot = command.DpBAngebot;
                    product.DpBLieferantenauswahlZwei = command.DpBLieferantenauswahlZwei;
                    product.DpBStammdatenpflege = command.DpBStammdatenpflege;
                    product.SmLieferantenauswahl = command.SmLieferantenauswahl;
                    product.SmAnfrage = command.SmAnfrage;
                    product.SmAngebotspruefung = command.SmAngebotspruefung;
                    product.SmAngebot = command.SmAngebot;
                    product.SmLieferantenauswahlZwei = command.SmLieferantenauswahlZwei;
                    product.SmStammdatenpflege = command.SmStammdatenpflege;
                    product.DpBBest = command.DpBBest;
                    product.DpBBestversenden = command.DpBBestversenden;
                    product.DpBAuftragsbestaetigung = command.DpBAuftragsbestaetigung;
                    product.DpBBestellueberwachung = command.DpBBestellueberwachung;
                    product.SmBest = command.SmBest;
                    product.SmBestversenden = command.SmBestversenden;
                    product.SmAuftragsbestaetigung = command.SmAuftragsbestaetigung;
                    product.SmBestellueberwachung = command.SmBestellueberwachung;
                    product.DpBWarenannahme = command.DpBWarenannahme;
                    product.DpBWarepruefen = command.DpBWarepruefen;
                    product.DpBWareverbuchen = command.DpBWareverbuchen;
                    product.DpBWareeinver = command.DpBWareeinver;
                    product.SmWarenannahme = command.SmWarenannahme;
                    product.SmWarepruefen = command.SmWarepruefen;
                    product.SmWareverbuchen = command.SmWareverbuchen;
                    product.SmWareeinver = command.SmWareeinver;
                    product.DpBRechnungseingang = command.DpBRechnungseingang;
                    product.DpBRechnungserf = command.DpBRechnungserf;
                    product.DpBRechnungsprf = command.DpBRechnungsprf;
                    product.DpBRechnungbuchen = command.DpBRechnungbuchen;
                    product.DpBZahlungsfreigabe = command.DpBZahlungsfreigabe;
                    product.DpBZahlung = command.DpBZahlung;
                    product.SmRechnungseingang = command.SmRechnungseingang;
                    product.SmRechnungserf = command.SmRechnungserf;
                    product.SmRechnungsprf = command.SmRechnungsprf;
                    product.SmRechnungbuchen = command.SmRechnungbuchen;
                    product.SmZahlungsfreigabe = command.SmZahlungsfreigabe;
                    product.SmZahlung = command.SmZahlung;
                    product.Lag_Lagerraeume = command.Lag_Lagerraeume;
                    product.Lag_Lagervorraete = command.Lag_Lagervorraete;
                    product.Lag_Lagerverwaltung = command.Lag_Lagerverwaltung;
                    product.Ber_DpB_Man_Auslagern = command.Ber_DpB_Man_Auslagern;
                    product.Ber_DpB_Proz_Auslagern = command.Ber_DpB_Proz_Auslagern;
                    product.Ber_Std_Man_Auslagern = command.Ber_Std_Man_Auslagern;
                    product.Ber_DpB_Man_Kommissionierung = command.Ber_DpB_Man_Kommissionierung;
                    product.Ber_DpB_Proz_Kommissionierung = command.Ber_DpB_Proz_Kommissionierung;
                    product.Ber_Std_Man_Kommissionierung = command.Ber_Std_Man_Kommissionierung;
                    product.Ber_DpB_Man_Innerbetrieb = command.Ber_DpB_Man_Innerbetrieb;
                    product.Ber_DpB_Proz_Innerbetrieb = command.Ber_DpB_Proz_Innerbetrieb;
                    product.Ber_Std_Man_Innerbetrieb = command.Ber_Std_Man_Innerbetrieb;
                    product.Ber_DpB_Man_Wareeinlagern = command.Ber_DpB_Man_Wareeinlagern;
                    product.Ber_DpB_Proz_Wareeinlagern = command.Ber_DpB_Proz_Wareeinlagern;
                    product.Ber_Std_Man_Wareeinlagern = command.Ber_Std_Man_Wareeinlagern;



                    await _unitOfWork.Repository<Domain.Entities.Catalog.Project>().UpdateAsync(product);
                    await _unitOfWork.Commit(cancellationToken);

                    return await Result<int>.SuccessAsync(product.Id, _localizer["Project Updated!"]);
                }
                else
                {
                    return await Result<int>.FailAsync(_localizer["Project Not Found"]);
                }
            }
        }

        //GetPartValue
        public decimal GetPartValues(int id)
        {
            var hourlyRates = _unitOfWork.Repository<Domain.Entities.Catalog.HourlyRate>().GetByIdAsync(id);

            decimal detailValue = hourlyRates.Result.TeilDefValue;
            return detailValue;
        }

        /// <summary>
        /// Picks one value from the DetailsNEEMDI row with key id. A Classification of 1, 2 or 3
        /// selects NEValue, EMValue or DIValue. Any other number returns 0 without reading the
        /// row's values. The lookup is awaited synchronously, like GetPartValues.
        /// </summary>
        public decimal GetNEEMDIValues(int id, int Classification)
        {
            var detailsNEEMDIs = _unitOfWork.Repository<Domain.Entities.Catalog.DetailsNEEMDI>().GetByIdAsync(id);
            decimal detailValue = 0;
            switch (Classification)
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
            return detailValue;
        }
    }
}
