/*
 * Defines the Project entity, one row of the Projects table, which links a customer to a product
 * category, a branch and a sub-branch and holds the project's cost inputs. The scalar values fall
 * into groups by name prefix: DpB and Sm pairs, Lag_ values and Ber_ values. Nullable decimals map
 * to nullable numeric columns, so null means that no value was entered, which is different from
 * zero.
 */
using Processcostv3.Domain.Contracts;
using Processcostv3.Domain.Enums;

namespace Processcostv3.Domain.Entities.Catalog
{
    public class Project : AuditableEntity<int>
    {
        /// <summary>
        /// This is nullable, so a project can exist in the database without a customer number,
        /// although the client validator still requires a value on the command.
        /// </summary>
        public int? SAP_Kundennummer { get; set; }
        public string Company { get; set; }
        public int? Man_PLZ { get; set; }
        public string Man_Unternehmensgroesse { get; set; }
        /// <summary>
        /// This is a required foreign key with cascade delete: removing a Produktkategorie deletes
        /// its projects and, through them, their ProjectSyskomps rows.
        /// </summary>
        public int ProduktkategorieId { get; set; }
        public virtual Produktkategorie Produktkategorie { get; set; }
        public int BrancheId { get; set; }
        public virtual Branche Branche { get; set; }
        /// <summary>
        /// This is stored apart from Branche.SubBrancheId and has its own foreign key to
        /// SubBranches, so the schema does not tie the two values together.
        /// </summary>
        public int SubBrancheId { get; set; }
        public virtual SubBranche SubBranche { get; set; }
        public int? Manuell_Bestellung { get; set; }
        /// <summary>
        /// Enums are stored as their underlying integer values in non-null columns, so renumbering
        /// PerBes or Klassifizierung members changes the meaning of rows already saved.
        /// </summary>
        public PerBes Manuell_PeriodeBestellung { get; set; }
        /// <summary>
        /// An unset value is 0, which is nicht_einheitlich, the first Klassifizierung member.
        /// </summary>
        public Klassifizierung Manuell_Klassifizierung { get; set; }
        public decimal? Manuell_Einkaufsvolumen { get; set; }
        public decimal? Manuell_Sonderbeschaffung { get; set; }
        /// <summary>
        /// TeilManValue1 to TeilManValue5 are not nullable, so an unset value is saved as 0, not
        /// null.
        /// </summary>
        public decimal TeilManValue1 { get; set; }
        public decimal TeilManValue2 { get; set; }
        public decimal TeilManValue3 { get; set; }
        public decimal TeilManValue4 { get; set; }
        public decimal TeilManValue5 { get; set; }
        /// <summary>
        /// Each DpB-prefixed property in this block and in the blocks below has an Sm-prefixed
        /// counterpart with the same suffix.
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
        /// The Lag_ values have no DpB or Sm counterparts.
        /// </summary>
        public decimal? Lag_Lagerraeume { get; set; }
        public decimal? Lag_Lagervorraete { get; set; }
        public decimal? Lag_Lagerverwaltung { get; set; }
        /// <summary>
        /// The Ber_ values come in three groups, DpB_Man, DpB_Proz and Std_Man, and each group has
        /// the same four suffixes.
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
    }
}
