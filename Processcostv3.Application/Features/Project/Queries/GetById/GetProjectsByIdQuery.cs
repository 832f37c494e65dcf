/*
 * Fetches one project by its integer key and returns it as a flat response of ids, names, two
 * enums and many decimal values grouped into parts A to G. The handler loads the entity through
 * the unit of work's generic repository, AutoMapper copies it into GetProjectsByIdResponse, and
 * the result is wrapped as success.
 */
using AutoMapper;
using MediatR;
using Processcostv3.Domain.Entities.Catalog;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Shared.Wrapper;
using System.Threading;
using System.Threading.Tasks;
using Processcostv3.Domain.Enums;

namespace Processcostv3.Application.Features.Project.Queries.GetById
{
    public class GetProjectsByIdQuery : IRequest<Result<GetProjectsByIdResponse>>
    {
        /// <summary>
        /// Primary key of the project to load; the caller sets it before the query is sent.
        /// </summary>
        public int Id { get; set; }
    }

    internal class GetProjectsByIdQueryHandler : IRequestHandler<GetProjectsByIdQuery, Result<GetProjectsByIdResponse>>
    {
        /// <summary>
        /// Only the generic repository for the Project entity is used from the unit of work;
        /// nothing is written or committed.
        /// </summary>
        private readonly IUnitOfWork<int> _unitOfWork;
        private readonly IMapper _mapper;

        public GetProjectsByIdQueryHandler(IUnitOfWork<int> unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public async Task<Result<GetProjectsByIdResponse>> Handle(GetProjectsByIdQuery query, CancellationToken cancellationToken)
        {
            // The type is spelled out in full because, inside this namespace, the simple name
            // Project would resolve to the Features.Project namespace and not to the entity.
            var project = await _unitOfWork.Repository<Processcostv3.Domain.Entities.Catalog.Project>().GetByIdAsync(query.Id);
            var mappedProject = _mapper.Map<GetProjectsByIdResponse>(project);
            // Success is returned for whatever the lookup produced; this handler has no separate
            // not-found branch, unlike the SubBranche update and delete handlers.
            return await Result<GetProjectsByIdResponse>.SuccessAsync(mappedProject);
        }
    }

    /// <summary>
    /// Most figures are decimal?, so they can carry null as well as a number. TeilManValue1 to
    /// TeilManValue5 and the three ids are non-nullable and read 0 when never assigned.
    /// </summary>
    public class GetProjectsByIdResponse
    {
        public int Id { get; set; }

        // SAP & Man Project
        public int? SAP_Kundennummer { get; set; }
        public string Company { get; set; }
        public int? Man_PLZ { get; set; }
        public string Man_Unternehmensgroesse { get; set; }

        //Produktkategorie
        public string KategorieName { get; set; }
        /// <summary>
        /// Each category and branch selection appears twice, once as a display name and once as the
        /// id of the selected record.
        /// </summary>
        public int ProduktkategorieId { get; set; }

        //Branche & SubBranche
        public string BrancheName { get; set; }
        public int BrancheId { get; set; }
        public string SubBrancheName { get; set; }
        public int SubBrancheId { get; set; }
           
        //Bestelltypen manuelle Eingabe Anwender
        public int? Manuell_Bestellung { get; set; }
        /// <summary>
        /// Unlike the nullable figures around them, these two enum properties always hold a value,
        /// which is the enum's zero member when never assigned.
        /// </summary>
        public PerBes Manuell_PeriodeBestellung { get; set; }
        public Klassifizierung Manuell_Klassifizierung { get; set; }
        public decimal? Manuell_Einkaufsvolumen { get; set; }
        public decimal? Manuell_Sonderbeschaffung { get; set; }

        //TeilA
        public decimal TeilManValue1 { get; set; }
        public decimal TeilManValue2 { get; set; }
        public decimal TeilManValue3 { get; set; }
        public decimal TeilManValue4 { get; set; }
        public decimal TeilManValue5 { get; set; }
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

        //Teil B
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

        //Teil C
        public decimal? DpBBest { get; set; }
        public decimal? DpBBestversenden { get; set; }
        public decimal? DpBAuftragsbestaetigung { get; set; }
        public decimal? DpBBestellueberwachung { get; set; }
        public decimal? SmBest { get; set; }
        public decimal? SmBestversenden { get; set; }
        public decimal? SmAuftragsbestaetigung { get; set; }
        public decimal? SmBestellueberwachung { get; set; }

        //Teil D
        public decimal? DpBWarenannahme { get; set; }
        public decimal? DpBWarepruefen { get; set; }
        public decimal? DpBWareverbuchen { get; set; }
        public decimal? DpBWareeinver { get; set; }
        public decimal? SmWarenannahme { get; set; }
        public decimal? SmWarepruefen { get; set; }
        public decimal? SmWareverbuchen { get; set; }
        public decimal? SmWareeinver { get; set; }

        //Teil E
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

        //Teil F
        public decimal? Lag_Lagerraeume { get; set; }
        public decimal? Lag_Lagervorraete { get; set; }
        public decimal? Lag_Lagerverwaltung { get; set; }

        //Teil G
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
}
