/*
 * Serves a paged list of projects that can be searched and sorted. A GetAllProjectsQuery is built
 * first, and its constructor turns a comma-separated sort string into an array. MediatR hands the
 * query to the nested handler, which filters the project repository's queryable with
 * ProjectFilterSpecification. When a sort was given, the handler applies a dynamic ordering, then
 * projects each entity into a flat GetAllProjectsResponse and pages the result. Filtering,
 * ordering and projection are all composed on the IQueryable before ToPaginatedListAsync is
 * called. The response class holds the projected columns, including names pulled from the related
 * Produktkategorie, Branche and SubBranche.
 */
using AutoMapper;
using MediatR;
using Microsoft.Extensions.Localization;
using Processcostv3.Application.Extensions;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Application.Specifications.Catalog;
using Processcostv3.Domain.Entities.Catalog;
using Processcostv3.Domain.Enums;
using Processcostv3.Shared.Wrapper;
using System;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.Extensions.DependencyInjection;


namespace Processcostv3.Application.Features.Project.Queries.GetAll
{
    /// <summary>
    /// Carries the paging and search input. PageNumber and PageSize go to ToPaginatedListAsync
    /// unchanged, with no range checks here, and SearchString goes to ProjectFilterSpecification as
    /// given.
    /// </summary>
    public class GetAllProjectsQuery : IRequest<PaginatedResult<GetAllProjectsResponse>>
    {
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
        public string SearchString { get; set; }
        /// <summary>
        /// Stays null when no sort string is passed. Otherwise it holds the comma-separated pieces
        /// of the sort string, each an ordering clause such as "Company desc" or "Id".
        /// </summary>
        public string [] OrderBy { get; set; }
        

        public GetAllProjectsQuery(int pageNumber, int pageSize, string searchString, string orderBy)
        {
            PageNumber = pageNumber;
            PageSize = pageSize;
            SearchString = searchString;

            // A null, empty or whitespace sort string leaves OrderBy null, which the handler reads
            // as no ordering. Split keeps spaces and empty pieces, so "Company desc, Id" yields
            // "Company desc" and " Id", and "Id," yields "Id" plus an empty entry, which still
            // makes the array non-empty.
            if(!string.IsNullOrWhiteSpace(orderBy)) 
            
                OrderBy = orderBy.Split(',');
            
        }
        /// <summary>
        /// Nested inside the query type and declared internal. It depends only on the unit of work,
        /// so it needs no localizer.
        /// </summary>
        internal class GetAllProjectsQueryHandler : IRequestHandler<GetAllProjectsQuery, PaginatedResult<GetAllProjectsResponse>>
        {
            private readonly IUnitOfWork<int> _unitOfWork;
            
            public GetAllProjectsQueryHandler(
                IUnitOfWork<int> unitOfWork)
            {
                _unitOfWork = unitOfWork;
            }
            public async Task<PaginatedResult<GetAllProjectsResponse>> Handle (GetAllProjectsQuery request, CancellationToken cancellationToken)
            {
                // The projection is kept as an expression tree rather than a compiled delegate, so
                // the IQueryable provider can translate it together with the filter and paging
                // instead of materializing whole entities first. Names are reached through the
                // Produktkategorie, Branche and SubBranche navigation properties, while the
                // matching foreign-key Ids are copied directly. Response properties not listed
                // here, such as the Lag_ and Ber_ values, keep their default of null.
                System.Linq.Expressions.Expression<Func<Domain.Entities.Catalog.Project, GetAllProjectsResponse>> expression = e => new GetAllProjectsResponse
                {
                    Id = e.Id,
                    SAP_Kundennummer = e.SAP_Kundennummer,
                    
                    Company = e.Company,
                    Man_PLZ = e.Man_PLZ,
                    Man_Unternehmensgroesse = e.Man_Unternehmensgroesse,
                    KategorieName = e.Produktkategorie.KategorieName,
                    ProduktkategorieId = e.ProduktkategorieId,
                    BrancheName = e.Branche.BrancheName,
                    BrancheId = e.BrancheId,
                    SubBrancheName = e.SubBranche.SubBrancheName,
                    SubBrancheId = e.SubBrancheId,

                    Manuell_Bestellung = e.Manuell_Bestellung,
                    Manuell_Einkaufsvolumen = e.Manuell_Einkaufsvolumen,
                    Manuell_Klassifizierung = e.Manuell_Klassifizierung,
                    Manuell_PeriodeBestellung = e.Manuell_PeriodeBestellung,
                    Manuell_Sonderbeschaffung = e.Manuell_Sonderbeschaffung,

                    TeilManValue1 = e.TeilManValue1,
                    TeilManValue2 = e.TeilManValue2,
                    TeilManValue3 = e.TeilManValue3,
                    TeilManValue4 = e.TeilManValue4,
                    TeilManValue5 = e.TeilManValue5,

                    DpBBedarfsermittlung = e.DpBBedarfsermittlung ,
                    DpBBestandspruefung = e.DpBBestandspruefung ,
                    DpBBedarfsanfrage = e.DpBBedarfsanfrage ,
                    DpBBedarfspruefung = e.DpBBedarfspruefung ,
                    DpBBedarfsfreigabe = e.DpBBedarfsfreigabe ,

                    SmBedarfsermittlung = e.SmBedarfsermittlung,
                    SmBestandspruefung = e.SmBestandspruefung ,
                    SmBedarfsanfrage = e.SmBedarfsanfrage ,
                    SmBedarfspruefung = e.SmBedarfspruefung ,
                    SmBedarfsfreigabe = e.SmBedarfsfreigabe ,

                    DpBLieferantenauswahl = e.DpBLieferantenauswahl ,
                    DpBAnfrage = e.DpBAnfrage ,
                    DpBAngebotspruefung = e.DpBAngebotspruefung ,
                    DpBAngebot = e.DpBAngebot ,
                    DpBLieferantenauswahlZwei = e.DpBLieferantenauswahlZwei ,
                    DpBStammdatenpflege = e.DpBStammdatenpflege ,

                    SmLieferantenauswahl = e.SmLieferantenauswahl ,
                    SmAnfrage = e.SmAnfrage ,
                    SmAngebotspruefung = e.SmAngebotspruefung ,
                    SmAngebot = e.SmAngebot ,
                    SmLieferantenauswahlZwei = e.SmLieferantenauswahlZwei ,
                    SmStammdatenpflege = e.SmStammdatenpflege ,

                    DpBBest = e.DpBBest ,
                    DpBBestversenden = e.DpBBestversenden ,
                    DpBAuftragsbestaetigung = e.DpBAuftragsbestaetigung ,
                    DpBBestellueberwachung = e.DpBBestellueberwachung ,

                    SmBest = e.SmBest ,
                    SmBestversenden = e.SmBestversenden ,
                    SmAuftragsbestaetigung = e.SmAuftragsbestaetigung ,
                    SmBestellueberwachung = e.SmBestellueberwachung ,

                    DpBWarenannahme = e.DpBWarenannahme ,
                    DpBWarepruefen = e.DpBWarepruefen ,
                    DpBWareverbuchen = e.DpBWareverbuchen ,
                    DpBWareeinver = e.DpBWareeinver ,

                    SmWarenannahme = e.SmWarenannahme,
                    SmWarepruefen = e.SmWarepruefen ,
                    SmWareverbuchen = e.SmWareverbuchen ,
                    SmWareeinver = e.SmWareeinver ,

                    DpBRechnungseingang = e.DpBRechnungseingang ,
                    DpBRechnungserf = e.DpBRechnungserf ,
                    DpBRechnungsprf = e.DpBRechnungsprf ,
                    DpBRechnungbuchen = e.DpBRechnungbuchen ,
                    DpBZahlungsfreigabe = e.DpBZahlungsfreigabe ,
                    DpBZahlung = e.DpBZahlung ,

                    SmRechnungseingang = e.SmRechnungseingang ,
                    SmRechnungserf = e.SmRechnungserf ,
                    SmRechnungsprf = e.SmRechnungsprf ,
                    SmRechnungbuchen = e.SmRechnungbuchen ,
                    SmZahlungsfreigabe = e.SmZahlungsfreigabe ,
                    SmZahlung = e.SmZahlung,

                    CreatedBy = e.CreatedBy
                };
                // Built once and shared by both branches, so the search filter is the same whether
                // or not sorting is requested.
                var filterSpec = new ProjectFilterSpecification(request.SearchString);
                // True when OrderBy is null, because ?. yields null and null != true. It is also
                // true when OrderBy is an empty array. In either case no explicit sort is applied,
                // and rows come back in whatever order the query provider returns them.
                if (request.OrderBy?.Any() != true)
                {
                    return await _unitOfWork.Repository<Domain.Entities.Catalog.Project>().Entities
                        .Specify(filterSpec)
                        .Select(expression)
                       .ToPaginatedListAsync(request.PageNumber, request.PageSize);
                }
                else
                {
                    // Rejoins the split pieces with commas, so "Company desc,Id" comes back
                    // unchanged. System.Linq.Dynamic.Core then parses this text into ordering
                    // calls at run time, so an unknown property name fails only when the query
                    // runs, not at compile time.
                    var ordering = string.Join(",", request.OrderBy);
                    // Ordering is applied before Select, so sort clauses must name properties of
                    // the Project entity, for example Company or BrancheId, not of
                    // GetAllProjectsResponse. Sorting by a related name needs a path such as
                    // Branche.BrancheName.
                    return await _unitOfWork.Repository<Domain.Entities.Catalog.Project>().Entities
                        .Specify(filterSpec)
                        .OrderBy(ordering)
                        .Select(expression)
                        .ToPaginatedListAsync(request.PageNumber, request.PageSize);
                }

               

            }
        }
    }
    /// <summary>
    /// Flat read model returned inside each page. Most cost fields are nullable decimals, so
    /// consumers must tell null apart from zero.
    /// </summary>
    public class GetAllProjectsResponse
    {
        
        public int Id { get; set; }

        public int? SAP_Kundennummer { get; set; }
        public string Company { get; set; }
        public int? Man_PLZ { get; set; }
        public string Man_Unternehmensgroesse { get; set; }

        /// <summary>
        /// Filled through the Produktkategorie navigation in the projection, while
        /// ProduktkategorieId is the non-nullable key copied straight from the entity.
        /// </summary>
        public string? KategorieName { get; set; }
        public int ProduktkategorieId { get; set; }

        public string? BrancheName { get; set; }
        public int BrancheId { get; set; }

        public string? SubBrancheName { get; set; }
        public int SubBrancheId { get; set; }


        public int? Manuell_Bestellung { get; set; }
        /// <summary>
        /// Enum-typed values copied unchanged from the entity. Their meanings are defined by PerBes
        /// and Klassifizierung.
        /// </summary>
        public PerBes Manuell_PeriodeBestellung { get; set; }
        public Klassifizierung Manuell_Klassifizierung { get; set; }
        public decimal? Manuell_Einkaufsvolumen { get; set; }
        public decimal? Manuell_Sonderbeschaffung { get; set; }
        /// <summary>
        /// Unlike the surrounding cost fields, these five are non-nullable, so they always carry a
        /// number, with 0 as the default.
        /// </summary>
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
        /// The GetAllProjectsQuery projection does not assign these, so they stay null in its
        /// results.
        /// </summary>
        public decimal? Lag_Lagerraeume { get; set; }
        public decimal? Lag_Lagervorraete { get; set; }
        public decimal? Lag_Lagerverwaltung { get; set; }

        
        /// <summary>
        /// Three groups of four fields with the same suffixes, separated by the Man, Proz and Std
        /// markers. Like the Lag_ fields, the projection above does not set them, so they remain
        /// null in this query's output.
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
        /// Copied from the entity's CreatedBy as the last member of the projection.
        /// </summary>
        public string CreatedBy { get; set; }

    }
}
