/*
 * Holds one process-cost record as a flat set of public decimal auto-properties, grouped by region
 * into process steps. Most steps have a DpB value, a per-minute cost and a sum, and most regions
 * end with DpB and overall totals. The class has no logic, defaults or validation. Every value
 * starts at zero until assigned, so whatever fills the record must also keep each sum consistent
 * with its inputs.
 */
namespace Processcostv3.Client.Pages.Catalog.Details;
public class Details
{
	/// <summary>
	/// Defaults to 0 on a new instance; nothing here checks that it is unique or set.
	/// </summary>
	public int Id { get; set; }
    /// <summary>
    /// Typed as int rather than bool, so any integer is accepted without a range check.
    /// </summary>
    public int Manuell_Bestellung { get; set; }
    /// <summary>
    /// This pair sits outside every region and is separate from the Bestand and Bedarfs* pairs
    /// below. Its cost property is spelled CostPerMin, not CostPerMinute, so code that matches by
    /// name needs that exact spelling.
    /// </summary>
    public decimal BedErDpB { get; set; }	
    public decimal BedErCostPerMin { get; set; }
    #region "Bedarfsermittlung"
    public decimal BestandDpB { get; set; }
    public decimal BestandCostPerMinute { get; set; }
    public decimal BedarfsanfrageDpB { get; set; }
    public decimal BedarfsanfrageCostPerMinute { get; set; }
    public decimal BedarfspruefungDpB { get; set; }
    public decimal BedarfspruefungCostPerMinute { get; set; }
    public decimal BedarfsfreigabeDpB { get; set; }
    public decimal BedarfsfreigabeCostPerMinute { get; set; }
    /// <summary>
    /// The sums in this region are plain stored values. Setting a DpB or cost property never
    /// updates them.
    /// </summary>
    public decimal BedarfsermittlungSum { get; set; }
    /// <summary>
    /// The stem here differs from the Bestand* properties above, so searching by the Bestand stem
    /// alone will miss this sum.
    /// </summary>
    public decimal BestandspruefungSum { get; set; }
	public decimal BedarfsanfrageSum { get; set; }
	public decimal BedarfspruefungSum { get; set; }
	public decimal BedarfsfreigabeSum { get; set; }
	/// <summary>
	/// These two totals are not linked to BedarfsermittlungSum. All three must be set and kept in
	/// step by the caller.
	/// </summary>
	public decimal DPBBedarfsermittlungSum { get; set; }
    public decimal SMBedarfsermittlungSum { get; set; }
    #endregion
    #region "Lieferant"
    public decimal SLDpB { get; set; }
    public decimal SLCostPerMinute { get; set; }
    public decimal SLSUM { get; set; }
    public decimal AnEDpB { get; set; }
    public decimal AnECostPerMinute { get; set; }
    public decimal AnESUM { get; set; }
    public decimal AngPrDpB { get; set; }
    public decimal AngPrCostPerMinute { get; set; }
    public decimal AngPrSUM { get; set; }
    public decimal AngVDpB { get; set; }
    public decimal AngVCostPerMinute { get; set; }
    public decimal AngVSUM { get; set; }
    public decimal LiefADpB { get; set; }
    public decimal LiefACostPerMinute { get; set; }
    public decimal LiefASUM { get; set; }
    public decimal StammDatDpB { get; set; }
    public decimal StammDatCostPerMinute { get; set; }
    public decimal StammDatSUM { get; set; }
    /// <summary>
    /// Like the other region totals, these hold whatever was assigned. With nothing assigned they
    /// stay at 0 even when step values are non-zero.
    /// </summary>
    public decimal LiefDpBSum { get; set; }
    public decimal LieferantTOTALSUM { get; set; }
    #endregion
    #region "Bestellung"
    public decimal BestAnDpB { get; set; }
    /// <summary>
    /// Unlike its siblings, this name has no "Cost", so name-based mapping must use it as written.
    /// </summary>
    public decimal BestAnPerMinute { get; set; }
    public decimal BestAnSUM { get; set; }
    public decimal BestVerDpB { get; set; }
    public decimal BestVerCostPerMinute { get; set; }
    public decimal BestVerSUM { get; set; }
    public decimal AufBeDpB { get; set; }
    public decimal AufBeCostPerMinute { get; set; }
    public decimal AufBeSUM { get; set; }
    public decimal BestUeDpB { get; set; }
    public decimal BestUeCostPerMinute { get; set; }
    public decimal BestUeSUM { get; set; }
    public decimal BesDpBSum { get; set; }
    public decimal BestellungTOTALSUM { get; set; }
    #endregion
    #region "Wareneingang"
    public decimal WAnDpB { get; set; }
    public decimal WAnCostPerMinute { get; set; }
    public decimal WAnSUM { get; set; }
    public decimal WPrDpB { get; set; }
    public decimal WPrCostPerMinute { get; set; }
    public decimal WPrSUM { get; set; }
    public decimal WVbDpB { get; set; }
    public decimal WVbCostPerMinute { get; set; }
    public decimal WVbSUM { get; set; }
    public decimal WevDpB { get; set; }
    public decimal WevCostPerMinute { get; set; }
    public decimal WevSUM { get; set; }
    public decimal WarenDpBSum { get; set; }
    public decimal WareneingangTOTALSUM { get; set; }
    #endregion
    #region "Rechnung"
    public decimal REinDpB { get; set; }
    public decimal REinCostPerMinute { get; set; }
    public decimal REinSUM { get; set; }
    public decimal RErfDpB { get; set; }
    public decimal RErfCostPerMinute { get; set; }
    public decimal RErfSUM { get; set; }
    public decimal RPrfDpB { get; set; }
    public decimal RPrfCostPerMinute { get; set; }
    public decimal RPrfSUM { get; set; }
    public decimal RBucDpB { get; set; }
    public decimal RBucCostPerMinute { get; set; }
    public decimal RBucSUM { get; set; }
    public decimal ZfreDpB { get; set; }
    public decimal ZfreCostPerMinute { get; set; }
    public decimal ZfreSUM { get; set; }
    public decimal ZahDpB { get; set; }
    public decimal ZahCostPerMinute { get; set; }
    public decimal ZahSUM { get; set; }
    /// <summary>
    /// Spelled with a lowercase "b", unlike the other region DpB totals, so exact-name lookups must
    /// match this casing.
    /// </summary>
    public decimal RecDpbSum { get; set; }
    public decimal RechnungTOTALSUM { get; set; }
    #endregion
    #region "Berechnung"
    /// <summary>
    /// This region follows a different pattern: DPB, SM and SUM with underscores, and no per-minute
    /// cost property.
    /// </summary>
    public decimal Ber_Aus_DPB { get; set; }
    public decimal Ber_Aus_SM { get; set; }
    public decimal Ber_Aus_SUM { get; set; }
    public decimal Ber_Kom_DPB { get; set; }
    public decimal Ber_Kom_SM { get; set; }
    public decimal Ber_Kom_SUM { get; set; }
    public decimal Ber_Inner_DPB { get; set; }
    public decimal Ber_Inner_SM { get; set; }
    public decimal Ber_Inner_SUM { get; set; }
    public decimal Ber_Ware_DPB { get; set; }
    public decimal Ber_Ware_SM { get; set; }
    public decimal Ber_Ware_SUM { get; set; }
    public decimal Ber_DpB_SUM { get; set; }
    public decimal Ber_Total_SUM { get; set; }
    #endregion
    /// <summary>
    /// The grand total is stored, not derived from the region totals. Changing any region value
    /// leaves it stale until it is reassigned.
    /// </summary>
    public decimal ProcesscostTotalSum { get; set; }
}
