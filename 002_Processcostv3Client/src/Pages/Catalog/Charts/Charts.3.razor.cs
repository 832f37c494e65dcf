using Blazored.FluentValidation;
using MudBlazor;
using Processcostv3.Application.Features.Branchen.Queries.GetAllCached;
using Processcostv3.Application.Features.Branchen.Queries.GetAllPaged;
using Processcostv3.Application.Features.Project.Commands.AddEdit;
using Processcostv3.Application.Features.Project.Queries.GetALLN1;
using Processcostv3.Application.Features.Project.Queries.GetById;
using Processcostv3.Application.Features.PSKomp.Queries.GetAll;
using Processcostv3.Application.Features.Systemkomponente.Queries.GetAllN1;
using Processcostv3.Application.Features.Systemkomponente.Queries.GetById;
using Processcostv3.Client.Extensions;
using Processcostv3.Client.Infrastructure.Managers.Branchen;
using Processcostv3.Client.Infrastructure.Managers.Project;
using Processcostv3.Client.Infrastructure.Managers.PSKomp;
using Processcostv3.Client.Infrastructure.Managers.Systemkomponente;
using Processcostv3.Shared.Constants.Storage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Processcostv3.Client.Pages.Catalog.Charts
{
    public partial class Charts
    {
        public decimal GetDataTeil2(decimal? input)
        {
            // A null input makes the division null, and .Value then throws
            // InvalidOperationException. The input is in minutes and the result in hours: 90 gives
            // 1.5 and 100 gives 1.6667. Rounding to four places uses decimal's default midpoint
            // rule, which rounds to even.
            return Math.Round((input / 60).Value, 4);
        }

        /// <summary>
        /// Returns one entry per component row of the project, in the order of _pskomponents, each
        /// with a copy of the fields the charts read from its system component.
        /// </summary>
        public List<PSKompsValues> GetPSKompValues(int projectId)
        {
            // Id 0 means no project is selected, so no components are looked up.
            if (projectId == 0)
                return new List<PSKompsValues>();

            var result = new List<PSKompsValues>();

            // The lookup is rebuilt on every call. ToDictionary throws ArgumentException if two
            // system components share an Id.
            var systemkomponentLookup = _systemkomponents.ToDictionary(p => p.Id);

            foreach (var item in _pskomponents.Where(p => p.ProjectId == projectId))
            {
                // The indexer throws KeyNotFoundException when a component row points to a system
                // component that is not loaded. It never yields null, so the later ?. checks only
                // matter for null fields, and each .Value still throws when that field is null.
                var comp = systemkomponentLookup[item.SystemkomponentenId];

                // Only the fields listed are copied into the new entity. All other properties keep
                // their defaults.
                result.Add(new PSKompsValues
                {
                    projectId = item.ProjectId,
                    syskompId = item.SystemkomponentenId,
                    Value = item.Value,

                    Systemkomponenten = new Domain.Entities.Catalog.Systemkomponenten
                    {
                        Name = comp?.Name,
                        WISPFEP = (comp?.WISPFEP).Value,
                        DefaultPrice = (comp?.DefaultPrice).Value,
                        RNDefaultPrice = (comp?.RNDefaultPrice).Value,
                        SystemkomponentenArtenId = (comp?.SystemkomponentenArtenId).Value
                    }
                });
            }
            return result;
        }

        private async Task InvokeModal(int id = 0)
        {
            var parameters = new DialogParameters();
            // With id 0, or an id not found in _projects, the dialog opens without a model. In the
            // not-found case the title still says Edit.
            if (id != 0)
            {
                var project = _projects.FirstOrDefault(c => c.Id == id);
                if (project != null)
                {
                    // The edit model is a field-by-field copy of the project. A new project
                    // property must be added here or the dialog will not show or save it.
                    // Man_PLZ.Value throws if the project has no postal code.
                    parameters.Add(nameof(AddEditProjectsModal.AddEditProjectModel),
                        new AddEditProjectsCommand
                        {
                            Id = project.Id,
                            SAP_Kundennummer = project.SAP_Kundennummer,
                            Company = project.Company,
                            Man_PLZ = project.Man_PLZ.Value,
                            Man_Unternehmensgroesse = project.Man_Unternehmensgroesse,
                            ProduktkategorieId = project.ProduktkategorieId,
                            BrancheId = project.BrancheId,
                            BrancheName = project.BrancheName,
                            SubBrancheId = project.SubBrancheId,
                            SubBrancheName = project.SubBrancheName,
                            Manuell_Bestellung = project.Manuell_Bestellung,
                            Manuell_PeriodeBestellung = project.Manuell_PeriodeBestellung,
                            Manuell_Klassifizierung = project.Manuell_Klassifizierung,
                            Manuell_Einkaufsvolumen = project.Manuell_Einkaufsvolumen,
                            Manuell_Sonderbeschaffung = project.Manuell_Sonderbeschaffung,
                            TeilManValue1 = project.TeilManValue1,
                            TeilManValue2 = project.TeilManValue2,
                            TeilManValue3 = project.TeilManValue3,
                            TeilManValue4 = project.TeilManValue4,
                            TeilManValue5 = project.TeilManValue5,
                            DpBBedarfsermittlung = project.DpBBedarfsermittlung,
                            DpBBestandspruefung = project.DpBBestandspruefung,
                            DpBBedarfsanfrage = project.DpBBedarfsanfrage,
                            DpBBedarfspruefung = project.DpBBedarfspruefung,
                            DpBBedarfsfreigabe = project.DpBBedarfsfreigabe,
                            SmBedarfsermittlung = project.SmBedarfsermittlung,
                            SmBestandspruefung = project.SmBestandspruefung,
                            SmBedarfsanfrage = project.SmBedarfsanfrage,
                            SmBedarfspruefung = project.SmBedarfspruefung,
                            SmBedarfsfreigabe = project.SmBedarfsfreigabe,
                            DpBLieferantenauswahl = project.DpBLieferantenauswahl,
                            DpBAnfrage = project.DpBAnfrage,
                            DpBAngebotspruefung = project.DpBAngebotspruefung,
                            DpBAngebot = project.DpBAngebot,
                            DpBLieferantenauswahlZwei = project.DpBLieferantenauswahlZwei,
                            DpBStammdatenpflege = project.DpBStammdatenpflege,
                            SmLieferantenauswahl = project.SmLieferantenauswahl,
                            SmAnfrage = project.SmAnfrage,
                            SmAngebotspruefung = project.SmAngebotspruefung,
                            SmAngebot = project.SmAngebot,
                            SmLieferantenauswahlZwei = project.SmLieferantenauswahlZwei,
                            SmStammdatenpflege = project.SmStammdatenpflege,
                            DpBBest = project.DpBBest,
                            DpBBestversenden = project.DpBBestversenden,
                            DpBAuftragsbestaetigung = project.DpBAuftragsbestaetigung,
                            DpBBestellueberwachung = project.DpBBestellueberwachung,
                            SmBest = project.SmBest,
                            SmBestversenden = project.SmBestversenden,
                            SmAuftragsbestaetigung = project.SmAuftragsbestaetigung,
                            SmBestellueberwachung = project.SmBestellueberwachung,
                            DpBWarenannahme = project.DpBWarenannahme,
                            DpBWarepruefen = project.DpBWarepruefen,
                            DpBWareverbuchen = project.DpBWareverbuchen,
                            DpBWareeinver = project.DpBWareeinver,
                            SmWarenannahme = project.SmWarenannahme,
                            SmWarepruefen = project.SmWarepruefen,
                            SmWareverbuchen = project.SmWareverbuchen,
                            SmWareeinver = project.SmWareeinver,
                            DpBRechnungseingang = project.DpBRechnungseingang,
                            DpBRechnungserf = project.DpBRechnungserf,
                            DpBRechnungsprf = project.DpBRechnungsprf,
                            DpBRechnungbuchen = project.DpBRechnungbuchen,
                            DpBZahlungsfreigabe = project.DpBZahlungsfreigabe,
                            DpBZahlung = project.DpBZahlung,
                            SmRechnungseingang = project.SmRechnungseingang,
                            SmRechnungserf = project.SmRechnungserf,
                            SmRechnungsprf = project.SmRechnungsprf,
                            SmRechnungbuchen = project.SmRechnungbuchen,
                            SmZahlungsfreigabe = project.SmZahlungsfreigabe,
                            SmZahlung = project.SmZahlung,
                            Lag_Lagerraeume = project.Lag_Lagerraeume,
                            Lag_Lagervorraete = project.Lag_Lagervorraete,
                            Lag_Lagerverwaltung = project.Lag_Lagerverwaltung,
                            Ber_DpB_Man_Auslagern = project.Ber_DpB_Man_Auslagern,
                            Ber_DpB_Man_Kommissionierung = project.Ber_DpB_Man_Kommissionierung,
                            Ber_DpB_Man_Innerbetrieb = project.Ber_DpB_Man_Innerbetrieb,
                            Ber_DpB_Man_Wareeinlagern = project.Ber_DpB_Man_Wareeinlagern,
                            Ber_DpB_Proz_Auslagern = project.Ber_DpB_Proz_Auslagern,
                            Ber_DpB_Proz_Kommissionierung = project.Ber_DpB_Proz_Kommissionierung,
                            Ber_DpB_Proz_Innerbetrieb = project.Ber_DpB_Proz_Innerbetrieb,
                            Ber_DpB_Proz_Wareeinlagern = project.Ber_DpB_Proz_Wareeinlagern,
                            Ber_Std_Man_Auslagern = project.Ber_Std_Man_Auslagern,
                            Ber_Std_Man_Kommissionierung = project.Ber_Std_Man_Kommissionierung,
                            Ber_Std_Man_Innerbetrieb = project.Ber_Std_Man_Innerbetrieb,
                            Ber_Std_Man_Wareeinlagern = project.Ber_Std_Man_Wareeinlagern
                        });
                }
            }
            // DisableBackdropClick keeps an outside click from discarding unsaved edits. Only the
            // close button or the dialog's own actions end it.
            var options = new DialogOptions { CloseButton = true, FullWidth = true, DisableBackdropClick = true, ClassBackground = "blurdialog" };
            // Awaiting Result suspends this method until the dialog closes.
            var dialog = await _dialogService.Show<AddEditProjectsModal>(id == 0 ? _localizer["Create"] : _localizer["Edit"], parameters, options).Result;
            if (!dialog.Canceled)
            {
                // Any result other than cancel reloads the chart route for the same id. After a
                // create this is id 0, not the new project's id.
                _navigationManager.NavigateTo($"/catalog/charts/charts/{id}");
            }
        }
        /// <summary>
        /// Each label pair puts a solution name first and the shared comparison label second, in
        /// the order the chart series are given.
        /// </summary>
        private string[] LabelOne()
        {
            return new string[] { _localizer["FENLAVIA iStorage"], _localizer["ohneFremdbewirtschaftung"] };
        }
        private string[] LabelRFID()
        {
            return new string[] { _localizer["FENLAVIA RFID"], _localizer["ohneFremdbewirtschaftung"] };
        }
        private string[] LabeliStorageRFID()
        {
            return new string[] { _localizer["iStorage/RFID"], _localizer["ohneFremdbewirtschaftung"] };
        }
        private string[] LabelSeco()
        {
            return new string[] { _localizer["SECO"], _localizer["ohneFremdbewirtschaftung"] };
        }

        /// <summary>
        /// Unlike GetVkOrgValue, a zero price is returned unchanged here. Any vkOrg other than 1 or
        /// 2 prices the component at 1.
        /// </summary>
        private decimal GetSyskompValue(PSKompsValues storage, int vkOrg)
        {
            return vkOrg switch
            {
                1 => storage.Systemkomponenten.DefaultPrice,
                2 => storage.Systemkomponenten.RNDefaultPrice,
                _ => 1,
            };
        }

        private decimal GetVkOrgValue(PSKompsValues item, int vkOrg)
        {
            // This initial value is always overwritten by the switch below.
            decimal getValue = new();

            getValue = vkOrg switch
            {
                1 => item.Systemkomponenten.DefaultPrice,
                2 => item.Systemkomponenten.RNDefaultPrice,
                _ => 1,
            };

            // A price of zero for the chosen organisation falls back to DefaultPrice. For example,
            // vkOrg 2 with RNDefaultPrice 0 returns DefaultPrice. An unknown vkOrg yields 1, which
            // is not zero, so it is returned as is.
            return getValue != 0 ? getValue : item.Systemkomponenten.DefaultPrice;
        }
    }
}
