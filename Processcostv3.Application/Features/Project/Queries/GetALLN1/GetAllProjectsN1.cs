/*
 * Returns every stored project as a flat list of response objects. The handler loads all Project
 * entities through the unit of work's repository and maps the whole list with AutoMapper. It then
 * wraps the list in a success Result. The query carries no data, and the handler keeps only its
 * injected dependencies in readonly fields, so calls share no other state.
 */
using AutoMapper;
using MediatR;
using Processcostv3.Shared.Wrapper;
using LazyCache;
using LazyCache.Providers;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Domain.Enums;

namespace Processcostv3.Application.Features.Project.Queries.GetALLN1
{
    /// <summary>
    /// Requests every project with no paging, filtering or sorting.
    /// </summary>
    public class GetAllProjectsN1Query : IRequest<Result<List<GetAllProjectsN1Response>>>
    {
        /// <summary>
        /// With no properties, every instance of this query asks for the same thing, so one request
        /// cannot differ from another.
        /// </summary>
        public GetAllProjectsN1Query()
        {
        }
    }
    /// <summary>
    /// Despite the injected IAppCache, this handler reads straight from the repository each time,
    /// and the cache field is never used.
    /// </summary>
    internal class GetAllProjectsN1QueryHandler : IRequestHandler<GetAllProjectsN1Query, Result<List<GetAllProjectsN1Response>>>
    {
        /// <summary>
        /// The unit of work is keyed by int, matching the int Id on the response. Both Handle and
        /// GetAllProjectsAsync read through it.
        /// </summary>
        private readonly IUnitOfWork<int> _unitOfWork;
        private readonly IMapper _mapper;
        private readonly IAppCache _cache;

        /// <summary>
        /// The constructor only stores the injected services, and each one is assigned to its own
        /// readonly field.
        /// </summary>
        public GetAllProjectsN1QueryHandler(IUnitOfWork<int> unitOfWork, IMapper mapper, IAppCache cache)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
            _cache = cache;
        }
        /// <summary>
        /// All rows are loaded into memory before mapping, so cost and memory grow with the size of
        /// the table. An empty table yields an empty list wrapped as a success.
        /// </summary>
        public async Task<Result<List<GetAllProjectsN1Response>>> Handle(GetAllProjectsN1Query request, CancellationToken cancellationToken)
        {
           // The list must be fully loaded before mapping, because the mapper works on the
           // materialised List and not on a query.
           var projects = await GetAllProjectsAsync();
            // Mapping goes through AutoMapper, so the response fields are filled only by whatever
            // profile maps Project to this type. Names such as KategorieName depend on how that
            // profile resolves the navigation, which may not have been loaded.
            var mappedProjects = _mapper.Map<List<GetAllProjectsN1Response>>(projects);



            // No message is passed here, unlike the delete handler's localized messages, so a
            // success carries only the data.
            return await Result<List<GetAllProjectsN1Response>>.SuccessAsync(mappedProjects);


        }

        /// <summary>
        /// Returns the repository's full Project list unchanged.
        /// </summary>
        private Task<List<Domain.Entities.Catalog.Project>> GetAllProjectsAsync()
        {
            // The repository's Task is returned without being awaited, so Handle's await does the
            // waiting and any repository exception surfaces there.
            return _unitOfWork.Repository<Domain.Entities.Catalog.Project>().GetAllAsync();
        }
    }

    /// <summary>
    /// This has the same shape as GetAllProjectsResponse. A field added to one is not added to the
    /// other automatically.
    /// </summary>
    public class GetAllProjectsN1Response
    {
        /// <summary>
        /// Id is a plain int, so a response always has a number here, taken from the entity by the
        /// mapping.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// SAP_Kundennummer and Man_PLZ are nullable ints, so an absent value stays null instead of
        /// becoming 0.
        /// </summary>
        public int? SAP_Kundennummer { get; set; }
        public string Company { get; set; }
        public int? Man_PLZ { get; set; }
        public string Man_Unternehmensgroesse { get; set; }

        /// <summary>
        /// Each optional name sits next to a non-nullable Id. A client still gets the Id when the
        /// name is null, and an unset Id reads as 0.
        /// </summary>
        public string? KategorieName { get; set; }
        public int ProduktkategorieId { get; set; }

        public string? BrancheName { get; set; }
        public int BrancheId { get; set; }

        public string? SubBrancheName { get; set; }
        public int SubBrancheId { get; set; }


        public int? Manuell_Bestellung { get; set; }
        /// <summary>
        /// PerBes and Klassifizierung are non-nullable enums, so a missing source value shows as
        /// the enum's default, the member with numeric value 0.
        /// </summary>
        public PerBes Manuell_PeriodeBestellung { get; set; }
        public Klassifizierung Manuell_Klassifizierung { get; set; }
        public decimal? Manuell_Einkaufsvolumen { get; set; }
        public decimal? Manuell_Sonderbeschaffung { get; set; }
        /// <summary>
        /// TeilManValue1 to TeilManValue5 are non-nullable decimals, so they read 0 when unset,
        /// unlike the nullable figures below.
        /// </summary>
        public decimal TeilManValue1 { get; set; }
        public decimal TeilManValue2 { get; set; }
        public decimal TeilManValue3 { get; set; }
        public decimal TeilManValue4 { get; set; }
        public decimal TeilManValue5 { get; set; }

        /// <summary>
        /// The nullable decimal groups come in pairs: each DpB-prefixed property has an Sm-prefixed
        /// partner with the same suffix, for example DpBAnfrage and SmAnfrage. Adding a step to one
        /// group means adding it to the other to keep the pairs aligned.
        /// </summary>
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
        /// The three Lag_ figures have no DpB or Sm partner and stand on their own.
        /// </summary>
        public decimal? Lag_Lagerraeume { get; set; }
        public decimal? Lag_Lagervorraete { get; set; }
        public decimal? Lag_Lagerverwaltung { get; set; }

        
        /// <summary>
        /// The Ber_ properties form three groups, DpB_Man, DpB_Proz and Std_Man. Each group uses
        /// the same four suffixes, Auslagern, Kommissionierung, Innerbetrieb and Wareeinlagern.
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
        /// <summary>
        /// CreatedBy is a non-nullable string with no default, so it is null unless the mapping
        /// fills it.
        /// </summary>
        public string CreatedBy { get; set; }

    }

}
