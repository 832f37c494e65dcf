/*
 * AutoMapper profile behind every _mapper.Map call in the features. Each CreateMap pairs either a
 * command with its entity, for the write path, or an entity with a response, for the read path.
 * Members are matched by name, and ForMember appears only where the names differ. Mapping a pair
 * that has no CreateMap here fails at runtime, so a new command or response type needs its line in
 * this profile.
 */
using AutoMapper;
using Processcostv3.Application.Features.AutomatenArt.Queries.GetAll;
using Processcostv3.Application.Features.Branche.Queries.GetALLN1;
using Processcostv3.Application.Features.DetailsNEEMDI.Queries.GetAll;
using Processcostv3.Application.Features.HourlyRate.Queries.GetAll;
using Processcostv3.Application.Features.Produktkategorie.Queries.GetAll;
using Processcostv3.Application.Features.Project.Commands.AddEdit;
using Processcostv3.Application.Features.Project.Queries.GetALLN1;
using Processcostv3.Application.Features.Project.Queries.GetById;
using Processcostv3.Application.Features.ProjectSyskomp.Commands.AddEdit;
using Processcostv3.Application.Features.ProjectSyskomp.Queries.GetAll;
using Processcostv3.Application.Features.ProjectSyskomp.Queries.GetById;
using Processcostv3.Application.Features.PSKomp.Queries.GetAll;
using Processcostv3.Application.Features.SubBranche.Commands.AddEdit;
using Processcostv3.Application.Features.SubBranche.Queries.GetAll;
using Processcostv3.Application.Features.SubBranche.Queries.GetById;
using Processcostv3.Application.Features.Systemkomponente.Commands.AddEdit;
using Processcostv3.Application.Features.Systemkomponente.Queries.GetAllN1;
using Processcostv3.Application.Features.Systemkomponente.Queries.GetById;
using Processcostv3.Application.Features.SystemkomponentenArt.Commands.AddEdit;
using Processcostv3.Application.Features.SystemkomponentenArt.Queries.GetAll;
using Processcostv3.Application.Features.SystemkomponentenArt.Queries.GetById;
using Processcostv3.Application.Features.VkOrg.Commands.AddEdit;
using Processcostv3.Application.Features.VkOrg.Queries.GetAll;
using Processcostv3.Domain.Entities.Catalog;

namespace Processcostv3.Application.Mappings
{
    /// <summary>
    /// One map for every _mapper.Map of the features.
    /// </summary>
    public class CatalogProfile : Profile
    {
        public CatalogProfile()
        {
            // Command-to-entity maps serve the create path. An update handler may copy fields by
            // hand, as AddEditProjectSyskomp does, so a new command field can need changes in both
            // places.
            CreateMap<AddEditProjectsCommand, Project>();
            CreateMap<Project, GetAllProjectsN1Response>();
            CreateMap<Project, GetProjectsByIdResponse>();

            CreateMap<PSkomp, GetAllPSKompResponse>();

            // Used by AddEditProjectSyskompCommandHandler when Id is 0.
            CreateMap<AddEditProjectSyskompCommand, ProjectSyskomps>();
            CreateMap<ProjectSyskomps, GetAllProjectSyskompResponse>();
            CreateMap<ProjectSyskomps, GetProjectSyskompByIdResponse>();

            CreateMap<AddEditSubBrancheCommand, SubBranche>();
            CreateMap<SubBranche, GetAllSubBranchesResponse>();
            CreateMap<SubBranche, GetSubBrancheByIdResponse>();

            CreateMap<AddEditSystemkomponenteCommand, Systemkomponenten>();
            CreateMap<Systemkomponenten, GetAllSystemkomponenteN1Response>();
            // Systemkomponenten names the field AutomatenArtenId and the response names it
            // AutomatenArtId. Without this ForMember the name match fails and the response field
            // stays at its default.
            CreateMap<Systemkomponenten, GetSystemkomponenteByIdResponse>()
                .ForMember(d => d.AutomatenArtId, o => o.MapFrom(s => s.AutomatenArtenId));

            CreateMap<AddEditSystemkomponentenArtCommand, SystemkomponentenArten>();
            CreateMap<SystemkomponentenArten, GetAllSystemkomponentenArtenResponse>();
            CreateMap<SystemkomponentenArten, GetSystemkomponentenArtByIdResponse>();

            // vkORG is written by AddEditVkOrgCommands and read as GetAllVkOrgResponse; the type
            // names are used as they are declared.
            CreateMap<AddEditVkOrgCommands, vkORG>();
            CreateMap<vkORG, GetAllVkOrgResponse>();

            // Response maps for the read-only GetAll queries. These entities have no command map
            // here, so they cannot be added or edited through _mapper.Map.
            CreateMap<Branche, GetAllBrancheN1Response>();
            CreateMap<Produktkategorie, GetAllProduktkategorieResponse>();
            CreateMap<HourlyRate, GetAllHourlyRateResponse>();
            CreateMap<DetailsNEEMDI, GetAllDetailsNEEMDIResponse>();
            CreateMap<AutomatenArten, GetAllAutomatenArtenResponse>();
        }
    }
}
