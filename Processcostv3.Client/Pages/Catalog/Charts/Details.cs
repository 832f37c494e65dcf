/*
 * Plain data holders with no behaviour: a named numeric series, a wide set of cost totals with
 * their difference and percent fields grouped by prefix, and one value per project and component.
 * Nothing here computes, checks or links these values, so any agreement between a total and its
 * difference or percent fields depends entirely on whoever sets them.
 */
namespace Processcostv3.Client.Pages.Catalog.Charts
{
    public class FenlaviaChartSeries
    {
        public string Name { get; set; }
        /// <summary>
        /// Null until assigned, and its length is not tied to any other member.
        /// </summary>
        public double[] Data { get; set; }
    }
    /// <summary>
    /// Amounts are decimal, which keeps base-10 values exact, while the pie arrays below are
    /// double, so an amount must be converted explicitly to enter one.
    /// </summary>
    public class Details
    {
        public int Id { get; set; }
        public decimal SMBedarfsermittlungSum { get; set; }
        public decimal LieferantTOTALSUM { get; set; }
        public decimal BestellungTOTALSUM { get; set; }
        public decimal WareneingangTOTALSUM { get; set; }
        public decimal RechnungTOTALSUM { get; set; }
        public decimal Ber_Gebuehr { get; set; }
        public decimal Ber_Total_SUM { get; set; }
        public decimal Implementierung { get; set; }
        public decimal LagerungSumme { get; set; }
        public decimal BewirtAufschlag { get; set; }
        public decimal ProcesscostTotalSum { get; set; }
        public decimal SonderBeschaffung { get; set; }
        public decimal ProCost { get; set; }
        public decimal Einkaufsvolumen { get; set; }
        public decimal GesamtkostenProMonat { get; set; }
        public decimal ProcesscostKK { get; set; }
        /// <summary>
        /// Each difference and its percent are set independently, and the class fixes no percent
        /// scale such as 0 to 100 or 0 to 1.
        /// </summary>
        public decimal DifProcessCost { get; set; }
        public decimal DifProcessCostPercent { get; set; }
        public decimal GesamtkostenKK { get; set; }
        public decimal DifGesCost { get; set; }
        public decimal DifGesCostPercent { get; set; }
        public decimal LogistikaufschlagPercent { get; set; }
        /// <summary>
        /// Defaults to whichever enum member has the value 0.
        /// </summary>
        public Domain.Enums.PerBes ManBesPer { get; set; }
        public decimal foreignTime { get; set; }
        public decimal fenlaviaTime { get; set; }
        public decimal timeDif { get; set; }
        public decimal timeDifPercent { get; set; }

        //---------Technology------------
        //---------RFID--------------------
        public decimal RFID_ProcessCostSubDif { get; set; }
        public decimal RFID_Bereitstellungsgebuhr { get; set; }
        public decimal RFID_Processcost { get; set; }
        public decimal RFID_Gesamtkosten { get; set; }
        public decimal RFID_DifProcessCost { get; set; }
        public decimal RFID_DifProcessCostPercent { get; set; }
        public decimal RFID_DifGesCost { get; set; }
        public decimal RFID_DifGesCostPercent { get; set; }

        //-------iStorage-RFID---------------------
        public decimal iStorRFID_Bereitstellungsgebuhr { get; set; }
        public decimal iStorRFID_Processcost { get; set; }
        public decimal iStorRFID_DifProcessCost { get; set; }
        public decimal iStorRFID_DifProcessCostPercent { get; set; }
        public decimal iStorRFID_Gesamtkosten { get; set; }
        public decimal iStorRFID_DifGesCost { get; set; }
        public decimal iStorRFID_DifGesCostPercent { get; set; }

        //-------Seco--------------------------
        public decimal Seco_Bereitstellungsgebuhr { get; set; }
        public decimal Seco_Implementierung { get; set; }
        public decimal Seco_Processcost { get; set; }
        public decimal Seco_Gesamtkosten { get; set; }
        public decimal Seco_DifProcessCost { get; set; }
        public decimal Seco_DifProcessCostPercent { get; set; }
        public decimal Seco_DifGesCost { get; set; }
        public decimal Seco_DifGesCostPercent { get; set; }

        /// <summary>
        /// All four arrays are null until assigned and have no fixed length.
        /// </summary>
        public double[] iStoragePie { get; set; }
        public double[] RFIDPie { get; set; }
        public double[] iStorageRFIDPie { get; set; }
        public double[] SECOPie { get; set; }
    }
    public class PSKompsValues
    {
        public int projectId { get; set; }
        public int syskompId { get; set; }
        public decimal Value { get; set; }
        /// <summary>
        /// Nothing requires this reference to match syskompId, and it stays null unless set.
        /// </summary>
        public Domain.Entities.Catalog.Systemkomponenten Systemkomponenten { get; set; }

    }
   
}
