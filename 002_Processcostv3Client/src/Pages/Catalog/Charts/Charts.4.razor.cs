using Blazored.FluentValidation;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using MudBlazor;
using Processcostv3.Application.Extensions;
using Processcostv3.Application.Features.Products.Queries;
using Processcostv3.Client.Infrastructure.Managers.Catalog.Brand;
using Processcostv3.Client.Infrastructure.Managers.Catalog.Product;
using Processcostv3.Client.Infrastructure.Managers.Misc.Upload;
using Processcostv3.Client.Shared.Constants.Application;
using Processcostv3.Shared.Constants.Application;
using Processcostv3.Shared.Constants.Localization;
using Processcostv3.Shared.Constants.Permission;
using Processcostv3.Shared.Wrapper;
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using static MudBlazor.CategoryTypes;

namespace Processcostv3.Client.Pages.Catalog.Charts
{
    public partial class Charts
    {

        //Tabelle Prozesskosten
        public CalculationData Chartsdata { get; set; } = new CalculationData();

        //MudChart
        public double[] iStoragePie = new[] { (double)1, (double)1 };
        /// <summary>
        /// Same layout as iStoragePie; the sum adds the RFID provision fee.
        /// </summary>
        public double[] RFIDPie = new[] { (double)1, (double)1 };
        /// <summary>
        /// Same layout as iStoragePie; the sum adds the SECO provision fee.
        /// </summary>
        public double[] SECOPie = new[] { (double)1, (double)1 };
        /// <summary>
        /// Starts from RFID_Processcost like RFIDPie and differs only in the provision fee it adds.
        /// </summary>
        public double[] iStorageRFIDPie = new[] { (double)1, (double)1 };

        /// <summary>
        /// These are single-element arrays so the chart legend has one entry per tab; the text is
        /// replaced with the localized string once the data has loaded.
        /// </summary>
        public string[] labels = new string[] { "FENLAVIA iStorage" };
        public string[] labelsRFID = new string[] { "FENLAVIA RFID" };
        public string[] labelsSECO = new string[] { "FENLAVIA SECO" };
        public string[] labelsiStorageRFID = new string[] { "FENLAVIA iStorage + RFID" };

        public string SyskompUrl = "";
        public string OverviewUrl = "";

        /// <summary>
        /// Palette colours follow data index order: orange is the option cost in slot 0 and green
        /// is ProcesscostKK in slot 1.
        /// </summary>
        ChartOptions options = new ChartOptions()
        {
            LineStrokeWidth = 75,
            ChartPalette = new string[] { "#FF8C18", "#73b231" }
        };

        /// <summary>
        /// The markup renders only after this is set, so the charts never see half-filled arrays.
        /// </summary>
        bool _loaded;

        [Parameter] public int prodID { get; set; }

        /// <summary>
        /// Runs once per component instance, so a later change of prodID alone leaves the URLs and
        /// the pies from the first project.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            SyskompUrl = "catalog/systemcomponents/systemcomponents/" + prodID;
            OverviewUrl = "catalog/charts/calculationssettings/" + prodID;

            var result = await _client.GetAsync($"Charts/GetProcessCosts/{prodID}");

            using var contentStream = await result.Content.ReadAsStreamAsync();
            // The default JsonSerializer options match property names case-sensitively, so the
            // JSON names must equal the CalculationData property names exactly.
            Chartsdata = await JsonSerializer.DeserializeAsync<CalculationData>(contentStream);

            labels[0] = _localizer["FENLAVIA iStorage"];
            labelsRFID[0] = _localizer["FENLAVIA RFID"];
            labelsSECO[0] = _localizer["FENLAVIA SECO"];
            labelsiStorageRFID[0] = _localizer["FENLAVIA iStorage + RFID"];

            // ProcesscostKK is the divisor in the markup. If it is zero, the double division
            // yields infinity or NaN rather than throwing.
            iStoragePie[1] = Convert.ToDouble(Chartsdata.ProcesscostKK);
            iStoragePie[0] = Convert.ToDouble(Chartsdata.ProCost);
            iStoragePie[0] = iStoragePie[0] + Convert.ToDouble(Chartsdata.Okey);
            iStoragePie[0] = iStoragePie[0] + Convert.ToDouble(Chartsdata.Weg);
            iStoragePie[0] = iStoragePie[0] + Convert.ToDouble(Chartsdata.Tx);
            iStoragePie[0] = iStoragePie[0] + Convert.ToDouble(Chartsdata.Cx);
            iStoragePie[0] = iStoragePie[0] + Convert.ToDouble(Chartsdata.CloudServer);
            iStoragePie[0] = iStoragePie[0] + Convert.ToDouble(Chartsdata.BewirtAufschlag);
            iStoragePie[0] = iStoragePie[0] + Convert.ToDouble(Chartsdata.SonderBeschaffung);
            iStoragePie[0] = iStoragePie[0] + Convert.ToDouble(Chartsdata.Ber_Total_SUM);
            iStoragePie[0] = iStoragePie[0] + Convert.ToDouble(Chartsdata.Supportpauschale);

            // Every option repeats the same shared items: Okey, Weg, Tx, Cx, CloudServer,
            // BewirtAufschlag, SonderBeschaffung, Ber_Total_SUM and Supportpauschale. A change to
            // one sum must be made in all four.
            RFIDPie[1] = Convert.ToDouble(Chartsdata.ProcesscostKK);
            RFIDPie[0] = Convert.ToDouble(Chartsdata.RFID_Processcost);
            RFIDPie[0] = RFIDPie[0] + Convert.ToDouble(Chartsdata.Okey);
            RFIDPie[0] = RFIDPie[0] + Convert.ToDouble(Chartsdata.Weg);
            RFIDPie[0] = RFIDPie[0] + Convert.ToDouble(Chartsdata.Tx);
            RFIDPie[0] = RFIDPie[0] + Convert.ToDouble(Chartsdata.Cx);
            RFIDPie[0] = RFIDPie[0] + Convert.ToDouble(Chartsdata.CloudServer);
            RFIDPie[0] = RFIDPie[0] + Convert.ToDouble(Chartsdata.BewirtAufschlag);
            RFIDPie[0] = RFIDPie[0] + Convert.ToDouble(Chartsdata.SonderBeschaffung);
            RFIDPie[0] = RFIDPie[0] + Convert.ToDouble(Chartsdata.Ber_Total_SUM);
            RFIDPie[0] = RFIDPie[0] + Convert.ToDouble(Chartsdata.RFID_Bereitstellungsgebuhr);
            RFIDPie[0] = RFIDPie[0] + Convert.ToDouble(Chartsdata.Supportpauschale);

            SECOPie[1] = Convert.ToDouble(Chartsdata.ProcesscostKK);
            SECOPie[0] = Convert.ToDouble(Chartsdata.Seco_Processcost);
            SECOPie[0] = SECOPie[0] + Convert.ToDouble(Chartsdata.Okey);
            SECOPie[0] = SECOPie[0] + Convert.ToDouble(Chartsdata.Weg);
            SECOPie[0] = SECOPie[0] + Convert.ToDouble(Chartsdata.Tx);
            SECOPie[0] = SECOPie[0] + Convert.ToDouble(Chartsdata.Cx);
            SECOPie[0] = SECOPie[0] + Convert.ToDouble(Chartsdata.CloudServer);
            SECOPie[0] = SECOPie[0] + Convert.ToDouble(Chartsdata.BewirtAufschlag);
            SECOPie[0] = SECOPie[0] + Convert.ToDouble(Chartsdata.SonderBeschaffung);
            SECOPie[0] = SECOPie[0] + Convert.ToDouble(Chartsdata.Ber_Total_SUM);
            SECOPie[0] = SECOPie[0] + Convert.ToDouble(Chartsdata.Seco_Bereitstellungsgebuhr);
            SECOPie[0] = SECOPie[0] + Convert.ToDouble(Chartsdata.Supportpauschale);

            iStorageRFIDPie[1] = Convert.ToDouble(Chartsdata.ProcesscostKK);
            iStorageRFIDPie[0] = Convert.ToDouble(Chartsdata.RFID_Processcost);
            iStorageRFIDPie[0] = iStorageRFIDPie[0] + Convert.ToDouble(Chartsdata.Okey);
            iStorageRFIDPie[0] = iStorageRFIDPie[0] + Convert.ToDouble(Chartsdata.Weg);
            iStorageRFIDPie[0] = iStorageRFIDPie[0] + Convert.ToDouble(Chartsdata.Tx);
            iStorageRFIDPie[0] = iStorageRFIDPie[0] + Convert.ToDouble(Chartsdata.Cx);
            iStorageRFIDPie[0] = iStorageRFIDPie[0] + Convert.ToDouble(Chartsdata.CloudServer);
            iStorageRFIDPie[0] = iStorageRFIDPie[0] + Convert.ToDouble(Chartsdata.BewirtAufschlag);
            iStorageRFIDPie[0] = iStorageRFIDPie[0] + Convert.ToDouble(Chartsdata.SonderBeschaffung);
            iStorageRFIDPie[0] = iStorageRFIDPie[0] + Convert.ToDouble(Chartsdata.Ber_Total_SUM);
            iStorageRFIDPie[0] = iStorageRFIDPie[0] + Convert.ToDouble(Chartsdata.iStorRFID_Bereitstellungsgebuhr);
            iStorageRFIDPie[0] = iStorageRFIDPie[0] + Convert.ToDouble(Chartsdata.Supportpauschale);
            // This is set last, after every pie and label has been filled.
            _loaded = true;
        }

        protected async Task InvokeModal(int prodID = 0)
        {
            DialogOptions maxWidth = new DialogOptions()
            {
                CloseOnEscapeKey = true,
                MaxWidth = MaxWidth.Medium,
                FullWidth = true,
            };
            var parameters = new DialogParameters();
            parameters.Add(nameof(AddEditProductCalcModal.prodID), prodID);
            // The product is fetched before the permission check, so the request is made even when
            // the dialog is then refused.
            var product = await _productManager.GetPrductByIdCALC(prodID);
            parameters.Add(nameof(AddEditProductCalcModal.AddEditProductCalcModel), product.Data);
            var state = await _authenticationManager.CheckAuthenticationStateAsync(new[] { Permissions.Projects.Edit });
            // The dialog opens only with the Projects.Edit permission; any other user gets an
            // error snackbar instead.
            if (state)
            {
                var dialog = _dialogService.ShowAsync<AddEditProductCalcModal>(_localizer["Calculations"], parameters, options: maxWidth);
            }
            else
            {
                _snackBar.Add(_localizer["You are not Authorized."], Severity.Error);
            }
        }


    }
}
