/*
 * Sends the application's commands and queries through the server's own services, skipping HTTP,
 * and checks what they store and return. Each test saves its own rows, often with NewProject, then
 * reads them back, updates or deletes them and checks the exact messages of the failure paths. The
 * projects all point at Produktkategorie 1 and SubBranche 1, and the Systemkomponente ids 23, 47
 * and 48 are taken as seeded.
 */
using Microsoft.Extensions.DependencyInjection;
using Processcostv3.Application.Features.Project.Commands.AddEdit;
using Processcostv3.Application.Features.Project.Commands.Delete;
using Processcostv3.Application.Features.Project.Queries.GetAll;
using Processcostv3.Application.Features.Project.Queries.GetById;
using Processcostv3.Application.Features.ProjectSyskomp.Commands.AddEdit;
using Processcostv3.Application.Features.ProjectSyskomp.Commands.Delete;
using Processcostv3.Application.Features.PSKomp.Commands;
using Processcostv3.Application.Features.ProjectSyskomp.Queries.GetAll;
using Processcostv3.Application.Features.ProjectSyskomp.Queries.GetById;
using Processcostv3.Application.Features.SubBranche.Commands.AddEdit;
using Processcostv3.Application.Features.SubBranche.Commands.Delete;
using Processcostv3.Application.Features.SubBranche.Queries.GetAll;
using Processcostv3.Application.Features.Systemkomponente.Commands.AddEdit;
using Processcostv3.Application.Features.Systemkomponente.Commands.Delete;
using Processcostv3.Application.Features.Systemkomponente.Queries.GetAll;
using Processcostv3.Application.Features.Systemkomponente.Queries.GetAllN1;
using Processcostv3.Application.Features.Systemkomponente.Queries.GetById;
using Processcostv3.Application.Features.SystemkomponentenArt.Commands.AddEdit;
using Processcostv3.Application.Features.SystemkomponentenArt.Commands.Delete;
using Processcostv3.Application.Features.SystemkomponentenArt.Queries.GetAll;
using Processcostv3.Application.Features.VkOrg.Commands.AddEdit;
using Processcostv3.Application.Features.VkOrg.Commands.Delete;
using Processcostv3.Application.Features.VkOrg.Queries.GetAll;
using Processcostv3.Application.Features.HourlyRate.Queries.GetAll;
using Processcostv3.Application.Interfaces.Services;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace Processcostv3.Tests
{
    /// <summary>
    /// The features through MediatR and the real context on PostgreSQL, wired as the server wires them.
    /// </summary>
    [Collection(ServerCollection.Name)]
    public class FeatureTests
    {
        private readonly ServerFixture _server;

        public FeatureTests(ServerFixture server)
        {
            _server = server;
        }

        private static AddEditProjectsCommand NewProject(string company)
        {
            // Builds a project with a customer number and a postcode, so the update test can see
            // them kept.
            return new AddEditProjectsCommand { Company = company, SAP_Kundennummer = 4711, Man_PLZ = 12345, ProduktkategorieId = 1, SubBrancheId = 1 };
        }

        [Fact]
        public async Task Project_created_with_defaults_and_updated_keeping_values_sent_as_zero()
        {
            // The hourly rates are read first because the project's default values are expected to
            // come from them.
            var rates = (await _server.Send(new GetAllHourlyRateQuery())).Data;
            var command = NewProject("Defaults GmbH");
            command.TeilManValue2 = 99m;
            var saved = await _server.Send(command);
            Assert.True(saved.Succeeded);

            var project = (await _server.Send(new GetProjectsByIdQuery { Id = saved.Data })).Data;
            // The command sends no BrancheId, so the saved 28 is filled in by the handler, here
            // from SubBranche 1; TeilManValue1, also not sent, gets rate 1's TeilDefValue.
            Assert.Equal(28, project.BrancheId);
            Assert.Equal(rates.Single(r => r.Id == 1).TeilDefValue, project.TeilManValue1);
            // A value that is sent, 99, is kept rather than replaced by a default.
            Assert.Equal(99m, project.TeilManValue2);

            // The update sends 0 for SAP_Kundennummer, Man_PLZ and TeilManValue2, and no category
            // or sub-branch. The first two keep 4711 and 12345 and BrancheId stays 28, but
            // TeilManValue2 goes back to rate 2's default instead of keeping 99.
            var update = new AddEditProjectsCommand { Id = saved.Data, Company = "Renamed GmbH", SAP_Kundennummer = 0, Man_PLZ = 0, TeilManValue2 = 0 };
            Assert.True((await _server.Send(update)).Succeeded);
            project = (await _server.Send(new GetProjectsByIdQuery { Id = saved.Data })).Data;
            Assert.Equal("Renamed GmbH", project.Company);
            Assert.Equal(4711, project.SAP_Kundennummer);
            Assert.Equal(12345, project.Man_PLZ);
            Assert.Equal(28, project.BrancheId);
            Assert.Equal(rates.Single(r => r.Id == 2).TeilDefValue, project.TeilManValue2);
        }

        [Fact]
        public async Task Paged_project_list_filters_by_search_text_and_sorts_by_ordering()
        {
            await _server.Send(NewProject("Pagedsearch Alpha"));
            await _server.Send(NewProject("Pagedsearch Beta"));
            await _server.Send(NewProject("Unrelated AG"));

            // The arguments are page 1, page size 10, a lower-case search text and an ordering
            // clause; the unique prefix keeps other tests' projects out.
            var page = await _server.Send(new GetAllProjectsQuery(1, 10, "pagedsearch", "Company desc"));

            Assert.True(page.Succeeded);
            Assert.Equal(new[] { "Pagedsearch Beta", "Pagedsearch Alpha" }, page.Data.Select(p => p.Company));
            // TotalCount counts only the matching rows, so Unrelated AG is left out.
            Assert.Equal(2, page.TotalCount);
        }

        [Fact]
        public async Task Project_delete_then_get_and_delete_of_unknown_id()
        {
            var id = (await _server.Send(NewProject("Short lived"))).Data;
            Assert.True((await _server.Send(new DeleteProjectsCommand { Id = id })).Succeeded);

            var deleteAgain = await _server.Send(new DeleteProjectsCommand { Id = id });
            Assert.False(deleteAgain.Succeeded);
            Assert.Equal("Project not found!", deleteAgain.Messages.Single());
            var get = await _server.Send(new GetProjectsByIdQuery { Id = id });
            // Reading an unknown id is not a failure: the query succeeds with null Data, unlike
            // the delete.
            Assert.True(get.Succeeded);
            Assert.Null(get.Data);
        }

        [Fact]
        public async Task ProjectSyskomp_added_read_and_deleted()
        {
            var projectId = (await _server.Send(NewProject("Syskomp KG"))).Data;
            // Systemkomponente 23 is taken as a seeded row.
            var saved = await _server.Send(new AddEditProjectSyskompCommand { ProjectId = projectId, SystemkomponentenId = 23, Value = 3m });
            Assert.True(saved.Succeeded);

            var item = (await _server.Send(new GetProjectSyskompByIdQuery { Id = saved.Data })).Data;
            Assert.Equal(projectId, item.ProjectId);
            Assert.Equal(3m, item.Value);
            Assert.Contains((await _server.Send(new GetAllProjectSyskompQuery())).Data, p => p.Id == saved.Data);

            Assert.True((await _server.Send(new DeleteProjectSyskompCommand { Id = saved.Data })).Succeeded);
            Assert.DoesNotContain((await _server.Send(new GetAllProjectSyskompQuery())).Data, p => p.Id == saved.Data);
            // Deleting the removed link again fails with this message.
            var unknown = await _server.Send(new DeleteProjectSyskompCommand { Id = saved.Data });
            Assert.Equal("ProjectSyskomps Not Found!", unknown.Messages.Single());
        }

        [Fact]
        public async Task SubBranche_in_use_is_not_deleted_and_a_saved_one_shows_in_the_cached_list()
        {
            // The list comes from a cache, and the test expects a save or a delete to show in the
            // next read, so the cache must not serve stale rows.
            Assert.NotEmpty((await _server.Send(new GetAllSubBranchesQuery())).Data);
            var saved = await _server.Send(new AddEditSubBrancheCommand { SubBrancheName = "Neue Unterbranche" });
            Assert.Contains((await _server.Send(new GetAllSubBranchesQuery())).Data, s => s.Id == saved.Data && s.SubBrancheName == "Neue Unterbranche");

            // SubBranche 1 is used by the projects that NewProject saves, so its delete is
            // refused.
            var inUse = await _server.Send(new DeleteSubBrancheCommand { Id = 1 });
            Assert.False(inUse.Succeeded);
            Assert.Equal("Deletion Not Allowed!", inUse.Messages.Single());
            Assert.True((await _server.Send(new DeleteSubBrancheCommand { Id = saved.Data })).Succeeded);
            Assert.DoesNotContain((await _server.Send(new GetAllSubBranchesQuery())).Data, s => s.Id == saved.Data);
        }

        [Fact]
        public async Task Systemkomponente_saved_updated_listed_and_deleted()
        {
            var command = new AddEditSystemkomponenteCommand { Name = "Testregal", Version = 1, AutomatenArtenId = 1, SystemkomponentenArtenId = 1, WISArtikel = "WIS-9", DefaultPrice = 10m, RNDefaultPrice = 12m };
            var id = (await _server.Send(command)).Data;

            // The update sends only Id and DefaultPrice: Name and AutomatenArtenId keep their
            // values, while RNDefaultPrice, left at its default, is stored as 0.
            var update = new AddEditSystemkomponenteCommand { Id = id, DefaultPrice = 20m };
            Assert.True((await _server.Send(update)).Succeeded);
            var item = (await _server.Send(new GetSystemkomponenteByIdQuery { Id = id })).Data;
            Assert.Equal("Testregal", item.Name);
            Assert.Equal(1, item.AutomatenArtId);
            Assert.Equal(20m, item.DefaultPrice);
            Assert.Equal(0m, item.RNDefaultPrice);

            // Page 1 of size 5, searched with lower-case text and ordered by Name; Single expects
            // no other Systemkomponente named like Testregal.
            var page = await _server.Send(new GetAllSystemkomponenteQuery(1, 5, "testregal", "Name"));
            Assert.Equal(id, page.Data.Single().Id);
            Assert.Contains((await _server.Send(new GetAllSystemkomponenteN1Query())).Data, s => s.Id == id);

            Assert.True((await _server.Send(new DeleteSystemkomponenteCommand { Id = id })).Succeeded);
            // Editing a deleted id fails with the not-found message instead of creating a row.
            var unknown = await _server.Send(new AddEditSystemkomponenteCommand { Id = id, Name = "x" });
            Assert.Equal("Systemkomponente Not Found!", unknown.Messages.Single());
        }

        [Fact]
        public async Task SystemkomponentenArt_and_VkOrg_saved_and_deleted_show_in_their_cached_lists()
        {
            // Both lists are seeded and cached; a new row must show at once after a save and
            // vanish after a delete.
            Assert.NotEmpty((await _server.Send(new GetAllSystemkomponentenArtenQuery())).Data);
            Assert.NotEmpty((await _server.Send(new GetAllVkOrgQuery())).Data);

            var art = await _server.Send(new AddEditSystemkomponentenArtCommand { Name = "Neue Art" });
            var org = await _server.Send(new AddEditVkOrgCommands { vkOrgName = "Neue Org" });

            Assert.Contains((await _server.Send(new GetAllSystemkomponentenArtenQuery())).Data, a => a.Id == art.Data && a.Name == "Neue Art");
            Assert.Contains((await _server.Send(new GetAllVkOrgQuery())).Data, o => o.Id == org.Data && o.vkOrgName == "Neue Org");

            Assert.True((await _server.Send(new DeleteSystemkomponentenArtCommand { Id = art.Data })).Succeeded);
            Assert.True((await _server.Send(new DeleteVkOrgCommand { Id = org.Data })).Succeeded);
            Assert.DoesNotContain((await _server.Send(new GetAllSystemkomponentenArtenQuery())).Data, a => a.Id == art.Data);
            Assert.DoesNotContain((await _server.Send(new GetAllVkOrgQuery())).Data, o => o.Id == org.Data);
        }

        [Fact]
        public async Task PSKomp_links_created_listed_and_removed_through_the_service()
        {
            var projectId = (await _server.Send(NewProject("Link GmbH"))).Data;
            // The service is resolved from a scope of its own, which using disposes when the test
            // ends, rather than from the root provider.
            using var scope = _server.Services.CreateScope();
            var service = scope.ServiceProvider.GetRequiredService<IPSKompService>();

            // The link is created from the project id, Systemkomponente 47 and the value 2.5.
            await service.CreateAssociationAsync(projectId, 47, 2.5m);
            var links = (await service.GetAllAsync()).Data.Where(l => l.ProjectId == projectId).ToList();
            Assert.Equal(47, links.Single().SystemkomponentenId);
            Assert.Equal(2.5m, links.Single().Value);

            // Removal goes by the same project and Systemkomponente pair, as it does over HTTP.
            await service.RemoveAssociationAsync(projectId, 47);
            Assert.DoesNotContain((await service.GetAllAsync()).Data, l => l.ProjectId == projectId);

            await service.CreateAssociationAsync(projectId, 48, 1m);
            // The command path must remove a link the service created; it answers with a plain
            // bool, not a Result.
            Assert.True(await _server.Send(new DeletePSKompCommand(projectId, 48)));
            Assert.DoesNotContain((await service.GetAllAsync()).Data, l => l.ProjectId == projectId);
        }
    }
}
