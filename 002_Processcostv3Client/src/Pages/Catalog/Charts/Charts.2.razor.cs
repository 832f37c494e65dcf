using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Processcostv3.Client.Infrastructure.Managers.CustomFeatures;
using Processcostv3.Shared.Constants.Application;
using System;
using System.Collections.Generic;
using System.Linq;
using Processcostv3.Domain.Enums;
using Microsoft.AspNetCore.Authorization;
using Processcostv3.Application.Features.Project.Queries.GetALLN1;
using Processcostv3.Application.Features.Systemkomponente.Queries.GetAllN1;

namespace Processcostv3.Client.Pages.Catalog.Charts
{
    public partial class Charts
    {
        private object CreateDetailsForItem(GetAllProjectsN1Response item)
        {
            decimal CalculateSum(decimal[] values)
            {
                // An empty array sums to 0.
                return values.Sum();
            }
            decimal CalculateMultiplicationSum(decimal[] values)
            {
                // The product starts at 1, so an empty array yields 1, not 0. For example, {2, 3,
                // 4} gives 24. Any zero factor makes the whole step 0.
                return values.Aggregate(1.0m, (current, value) => current * value);
            }

            // Used only as the divisor in the time figures.
            var secoArbeiterPRozEinlagern = 60;
            // Acts as the percent factor 100 in the surcharge and the difference percentages.
            var allgemeinerZuschlag = 100;

            var syskomps = GetPSKompValues(prodID);

            var rfidBehCount = 0.0m;
            var rfidSysCount = 0.0m;

            var kost1 = syskomps.Where(sys => sys.Systemkomponenten.SystemkomponentenArtenId == 1).ToList();
            var kost2 = syskomps.Where(sys => sys.Systemkomponenten.SystemkomponentenArtenId == 2).ToList();

            var processcost1SUM = CalculateSumKosts(kost1, vkOrg);
            var processcost2SUM = CalculateSumKosts(kost2, vkOrg);

            decimal seideProcess = 0;

            // A 450
            // B 2000
            var rfidFormel2 = 450m;
            var rfidFormel3 = 2000m;

            // The project's own value is used first. Otherwise the catalog default price applies,
            // and 0 if neither exists.
            var rfidBehalter = syskomps.FirstOrDefault(p => p.syskompId == 60) is not null
                ? syskomps.FirstOrDefault(p => p.syskompId == 60).Value
                : _systemkomponents.FirstOrDefault(sys => sys.Id == 60)?.DefaultPrice ?? 0;

            var rfidBehalterStopper = syskomps.FirstOrDefault(p => p.syskompId == 61) is not null
                ? syskomps.FirstOrDefault(p => p.syskompId == 61).Value
                : _systemkomponents.FirstOrDefault(sys => sys.Id == 61)?.DefaultPrice ?? 0;

            // Each factor is truncated to int before multiplying, so 3.7 becomes 3. rfidBehCount
            // stays 0 throughout this method, so this term is always 0 whatever the prices are.
            decimal rfidFormel4 = (decimal)((int)rfidBehCount * (int)rfidBehalter * (int)rfidBehalterStopper * 0.9 * 1.25);

            // rfidSysCount is never changed from 0 here, so this term is always 0.
            var rfidFormel7 = rfidSysCount * 150;

            // The fixed amounts 450 and 2000 are added before the per-period division further
            // down, so they are divided along with the component costs.
            processcost2SUM = processcost2SUM + rfidFormel4 + rfidFormel2 + rfidFormel3 + rfidFormel7;

            // The storage sum gets the same fixed amounts as the RFID sum, but not the two RFID
            // count terms.
            processcost1SUM += rfidFormel2 + rfidFormel3;

            var seideCSV = syskomps.FirstOrDefault(p => p.syskompId == 62) is not null
                ? syskomps.FirstOrDefault(p => p.syskompId == 62).Value
                : _systemkomponents.FirstOrDefault(sys => sys.Id == 62)?.DefaultPrice ?? 0;

            // The value is truncated to int and then used as a divisor. A price below 1 becomes 0,
            // and the divisions below then throw DivideByZeroException.
            var seideEtikettierung = (int)seideCSV;

            decimal CalculateValue(int syskompId, List<PSKompsValues> values,
                List<GetAllSystemkomponenteN1Response> systemkomponents, int[] systemkomponentsIds)
            {
                // Only the first matching entry counts. Later duplicates with the same id are
                // ignored.
                var comp = values.FirstOrDefault(p => p.syskompId == syskompId);

                // If the project has no entry for the component, the result is 0, not the lowest
                // tier's price.
                if (comp is null)
                {
                    return 0;
                }

                // The component value is truncated toward zero before it picks a tier. Below 3
                // takes the first id, 3 to 5 the second, 6 to 9 the third, and 10 or more the
                // fourth. For example, 5.9 becomes 5 and takes the second id. Negative values fall
                // into the first tier.
                var calculatedValue = (int)comp.Value;

                switch (calculatedValue)
                {
                    case < 3:
                        return systemkomponents.FirstOrDefault(sys => systemkomponentsIds[0] == sys.Id)?.DefaultPrice ?? 0;
                    case < 6:
                        return systemkomponents.FirstOrDefault(sys => systemkomponentsIds[1] == sys.Id)?.DefaultPrice ?? 0;
                    case < 10:
                        return systemkomponents.FirstOrDefault(sys => systemkomponentsIds[2] == sys.Id)?.DefaultPrice ?? 0;
                    default:
                        return systemkomponents.FirstOrDefault(sys => systemkomponentsIds[3] == sys.Id)?.DefaultPrice ?? 0;
                }
            }


            // Both the scanner and the handheld cost are chosen by the value of component 57. They
            // differ only in the id table, which must hold exactly four ids in tier order.
            var seideScanner300B60m = CalculateValue(57, syskomps, _systemkomponents, new[] { 51, 52, 53, 54 });

            var seideHandheldLesegerat = CalculateValue(57, syskomps, _systemkomponents, new[] { 47, 48, 49, 50 });

            // Only the presence of component 58 matters, not its value. If it is present, both
            // maintenance and formula 19 are 0.
            var seideWartungs = syskomps.Any(p => p.syskompId == 58)
             ? 0
             : _systemkomponents.FirstOrDefault(sys => sys.Id == 56)?.DefaultPrice ?? 0;

            var seideFormel19 = syskomps.Any(p => p.syskompId == 58)
             ? 0
             : _systemkomponents.FirstOrDefault(sys => sys.Id == 55)?.DefaultPrice ?? 0;

            // Per-piece ordering (Stk) divides once. Any other period also divides by 12. For
            // example, a sum of 2450 with a divisor of 10 gives 245 per piece, or about 20.42
            // otherwise. Maintenance is multiplied by 12 only in this branch.
            if (item.Manuell_PeriodeBestellung == PerBes.Stk)
            {
                Console.WriteLine("Before Calculation: StorageSum = " + processcost1SUM);
                
                processcost1SUM = processcost1SUM / seideEtikettierung;
                
                Console.WriteLine("After Calculation: StorageSum = " + processcost1SUM);
                
                // The container price is truncated to int here as well. A value below 1 makes this
                // division throw.
                processcost2SUM = processcost2SUM / (int)rfidBehalter;
                
                seideProcess = seideHandheldLesegerat + seideWartungs * 12m;
            }
            else
            {
                // The division order matters only for decimal rounding. Dividing by the label
                // price first and then by 12 equals dividing by their product.
                processcost1SUM = processcost1SUM / seideEtikettierung / 12;
                processcost2SUM = processcost2SUM / (int)rfidBehalter / 12;
                seideProcess = seideHandheldLesegerat + seideWartungs;
            }

            // Bedarfsermittlung
            decimal[] zwpu = {item.DpBBedarfsermittlung.Value, item.Manuell_Bestellung.Value,
            GetDataTeil2(item.SmBedarfsermittlung.Value)};
            
            // Each step cost multiplies the step's entry, the manual order count and the rate that
            // GetDataTeil2 returns. Calling .Value on a null nullable throws
            // InvalidOperationException.
            var sMBedarfsermittlung = CalculateMultiplicationSum(zwpu);
            
            // Bestandsprüfung
            decimal[] zwpu2 = { item.DpBBestandspruefung.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmBestandspruefung.Value) };
            
            var sMBestandspruefung = CalculateMultiplicationSum(zwpu2);
            
            // Bedarfsanfrage
            decimal[] zwpu3 = { item.DpBBedarfsanfrage.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmBedarfsanfrage.Value) };
            
            var sMBedarfsanfrage = CalculateMultiplicationSum(zwpu3);
            
            // Bedarfsprüfung
            decimal[] zwpu4 = { item.DpBBedarfspruefung.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmBedarfspruefung) };

            var sMBedarfspruefung = CalculateMultiplicationSum(zwpu4);

            // Bedarfsfreigabe
            decimal[] zwpu5 = { item.DpBBedarfsfreigabe.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmBedarfsfreigabe) };
            
            var sMBedarfsfreigabe = CalculateMultiplicationSum(zwpu5);

            // BTOTALSUM1
            decimal[] zwpu6 = { item.DpBBedarfsermittlung.Value, item.DpBBestandspruefung.Value,
                item.DpBBedarfsanfrage.Value, item.DpBBedarfspruefung.Value,
                item.DpBBedarfsfreigabe.Value };
            
            var btotalsum1 = CalculateSum(zwpu6);

            // BEDARFSANFORDERUNGTOTALSUM
            decimal[] zwpu7 = { sMBedarfsermittlung, sMBestandspruefung, sMBedarfsanfrage, sMBedarfspruefung,
                sMBedarfsfreigabe };
            
            var bedarfsanforderungTOTALSUM = CalculateSum(zwpu7);

            // LieferantenauswahlSumme
            decimal[] zwpu8 = {item.DpBLieferantenauswahl.Value, item.Manuell_Bestellung.Value,
            GetDataTeil2(item.SmLieferantenauswahl)};
            
            var lieferantenauswahlSumme = CalculateMultiplicationSum(zwpu8);

            // AnfrageSumme
            decimal[] zwpu9 = { item.DpBAnfrage.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmAnfrage) };
            
            var anfrageSumme = CalculateMultiplicationSum(zwpu9);

            // AngebotSumme
            decimal[] zwpu10 = { item.DpBAngebot.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmAngebot) };
            
            var angebotSumme = CalculateMultiplicationSum(zwpu10);

            // AngebotspruefungSumme
            decimal[] zwpu11 = { item.DpBAngebotspruefung.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmAngebotspruefung) };
            
            var angebotspruefungSumme = CalculateMultiplicationSum(zwpu11);

            // LieferantenauswahlZweiSumme
            decimal[] zwpu12 = { item.DpBLieferantenauswahlZwei.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmLieferantenauswahlZwei) };
            
            var lieferantenauswahlZweiSumme = CalculateMultiplicationSum(zwpu12);

            // StammdatenpflegeSumme
            decimal[] zwpu13 = { item.DpBStammdatenpflege.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmLieferantenauswahlZwei) };
            
            var stammdatenpflegeSumme = CalculateMultiplicationSum(zwpu13);

            // BTOTALSUM2
            decimal[] zwpu14 = { item.DpBLieferantenauswahl.Value, item.DpBAnfrage.Value, item.DpBAngebot.Value,
                item.DpBAngebotspruefung.Value, item.DpBLieferantenauswahlZwei.Value, item.DpBStammdatenpflege.Value };
            
            var btotalsum2 = CalculateSum(zwpu14);

            // LIEFERANTENTOTALSUM
            decimal[] zwpu15 = {lieferantenauswahlSumme, anfrageSumme, angebotSumme, angebotspruefungSumme,
                    lieferantenauswahlZweiSumme, stammdatenpflegeSumme};
            
            var lieferantenTOTALSUM = CalculateSum(zwpu15);

            // BestellungSumme
            decimal[] zwpu16 = { item.DpBBest.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmBest) };
            
            var bestellungSumme = CalculateMultiplicationSum(zwpu16);

            // BestellungversendenSumme
            decimal[] zwpu17 = { item.DpBBestversenden.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmBestversenden) };
            
            var bestellungversendenSumme = CalculateMultiplicationSum(zwpu17);

            // AuftragsbestaetigungSumme
            decimal[] zwpu18 = { item.DpBAuftragsbestaetigung.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmAuftragsbestaetigung) };
            
            var auftragsbestaetigungSumme = CalculateMultiplicationSum(zwpu18);

            // BestellueberwachungSumme
            decimal[] zwpu19 = { item.DpBBestellueberwachung.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmBestellueberwachung) };
            
            var bestellueberwachungSumme = CalculateMultiplicationSum(zwpu19);

            // BTOTALSUM3
            decimal[] zwpu20 = { item.DpBBest.Value, item.DpBBestversenden.Value,
                item.DpBAuftragsbestaetigung.Value, item.DpBBestellueberwachung.Value };
            
            var btotalsum3 = CalculateSum(zwpu20);

            // BESTELLUNGTOTALSUM
            decimal[] zwpu21 = { bestellungSumme, bestellungversendenSumme, auftragsbestaetigungSumme,
                bestellueberwachungSumme};
            
            var bestellungTOTALSUM = CalculateSum(zwpu21);

            // WarenannahmeSumme
            decimal[] zwpu22 = { item.DpBWarenannahme.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmWarenannahme) };
            
            var warenannahmeSumme = CalculateMultiplicationSum(zwpu22);

            // WarepruefenSumme
            decimal[] zwpu23 = { item.DpBWarepruefen.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmWarenannahme) };
            
            var warepruefenSumme = CalculateMultiplicationSum(zwpu23);

            // WareverbuchenSumme
            decimal[] zwpu24 = { item.DpBWareverbuchen.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmWarenannahme) };
            
            var wareverbuchenSumme = CalculateMultiplicationSum(zwpu24);

            // WareeinverSumme
            decimal[] zwpu25 = { item.DpBWareeinver.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmWarenannahme) };
            
            var wareeinverSumme = CalculateMultiplicationSum(zwpu25);

            // BTOTALSUM4
            decimal[] zwpu26 = { item.DpBWarenannahme.Value, item.DpBWarepruefen.Value, item.DpBWareverbuchen.Value,
                item.DpBWareeinver.Value };
            
            var btotalsum4 = CalculateSum(zwpu26);

            // WareneingangTOTALSUM
            decimal[] zwpu27 = { warenannahmeSumme, warepruefenSumme, wareverbuchenSumme, wareeinverSumme };
            
            var wareneingangTOTALSUM = CalculateSum(zwpu27);

            // RechnungseingangSumme
            decimal[] zwpu28 = { item.DpBRechnungseingang.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmRechnungseingang) };
            
            var rechnungseingangSumme = CalculateMultiplicationSum(zwpu28);

            // RechnungserfSumme
            decimal[] zwpu29 = { item.DpBRechnungserf.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmRechnungserf) };
            
            var rechnungserfSumme = CalculateMultiplicationSum(zwpu29);

            // RechnungsprfSumme
            decimal[] zwpu30 = { item.DpBRechnungsprf.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmRechnungsprf) };
            
            var rechnungsprfSumme = CalculateMultiplicationSum(zwpu30);

            // RechnungbuchenSumme
            decimal[] zwpu31 = { item.DpBRechnungbuchen.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmRechnungbuchen) };
            
            var rechnungbuchenSumme = CalculateMultiplicationSum(zwpu31);

            // ZahlungsfreigabeSumme
            decimal[] zwpu32 = { item.DpBZahlungsfreigabe.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmZahlungsfreigabe) };
            
            var zahlungsfreigabeSumme = CalculateMultiplicationSum(zwpu32);

            // ZahlungSumme
            decimal[] zwpu33 = { item.DpBZahlung.Value, item.Manuell_Bestellung.Value,
                GetDataTeil2(item.SmZahlung) };
            
            var zahlungSumme = CalculateMultiplicationSum(zwpu33);

            // BTOTALSUM5
            decimal[] zwpu34 = { item.DpBRechnungseingang.Value, item.DpBRechnungserf.Value, item.DpBRechnungsprf.Value,
                item.DpBRechnungbuchen.Value, item.DpBZahlungsfreigabe.Value, item.DpBZahlung.Value };
            
            var btotalsum5 = CalculateSum(zwpu34);

            // RECHNUNGSTELLUNGTOTALSUM
            decimal[] zwpu35 = { rechnungseingangSumme, rechnungserfSumme, rechnungsprfSumme, rechnungbuchenSumme,
                zahlungsfreigabeSumme, zahlungSumme };
            
            var rechnungTOTALSUM = CalculateSum(zwpu35);

            // BerGebuehr
            var berGebuehr = (item.Ber_DpB_Man_Auslagern * item.Ber_DpB_Proz_Auslagern *
                             item.Manuell_Bestellung * GetDataTeil2(item.Ber_Std_Man_Auslagern)).Value;
            
            // BerPrLager
            var berPrLager = (item.Ber_DpB_Man_Kommissionierung * item.Ber_DpB_Proz_Kommissionierung *
                             item.Manuell_Bestellung * GetDataTeil2(item.Ber_Std_Man_Kommissionierung)).Value;
            
            // BerPrAuftrag
            var berPrAuftrag = (item.Ber_DpB_Man_Innerbetrieb * item.Ber_DpB_Proz_Innerbetrieb *
                               item.Manuell_Bestellung * GetDataTeil2(item.Ber_Std_Man_Innerbetrieb)).Value;
            
            // BerPrLose
            var berPrLose = (item.Ber_DpB_Man_Wareeinlagern * item.Ber_DpB_Proz_Wareeinlagern *
                            item.Manuell_Bestellung * GetDataTeil2(item.Ber_Std_Man_Wareeinlagern)).Value;

            decimal[] zwpu36 = { berGebuehr, berPrLager, berPrAuftrag, berPrLose };
            
            var berTOTALSUM = CalculateSum(zwpu36);

            // The summed step entries of all five blocks are scaled by the order count and divided
            // by 60. For example, entries totalling 30 with 20 orders give 600 / 60 = 10.
            var foreignTime = ((btotalsum1 + btotalsum2 + btotalsum3 + btotalsum4 + btotalsum5) *
                               item.Manuell_Bestellung / secoArbeiterPRozEinlagern).Value;
            // Only the invoicing block is counted here. That block remains in every automated
            // variant.
            var fenlaviaTime = (btotalsum5 * item.Manuell_Bestellung / secoArbeiterPRozEinlagern).Value;

            // Lagerung
            decimal[] zwpu37 = { (item.Lag_Lagerraeume + item.Lag_Lagerverwaltung + item.Lag_Lagervorraete).Value };

            var lagerungSumme = CalculateSum(zwpu37);

            // A missing component 23 means no logistics surcharge.
            var logistiKaufschlag = syskomps.FirstOrDefault(p => p.syskompId == 23)?.Value ?? 0;

            // The surcharge is a percentage that is truncated to int first. For example, a volume
            // of 10000 with 5.5 becomes 5, giving 500.
            var logistiK = (item.Manuell_Einkaufsvolumen * (int)logistiKaufschlag / allgemeinerZuschlag).Value;

            decimal[] zwpu38 = { bedarfsanforderungTOTALSUM, lieferantenTOTALSUM, bestellungTOTALSUM,
                wareneingangTOTALSUM, rechnungTOTALSUM, berTOTALSUM };

            var processcostTotalSum = CalculateSum(zwpu38);

            var proCost = (processcostTotalSum + item.Manuell_Sonderbeschaffung).Value;

            var einkaufsvolumen = item.Manuell_Einkaufsvolumen.Value;

            var gesamtkostenProMonat = (proCost + item.Manuell_Einkaufsvolumen).Value;

            var implementierung = 0.0m;

            // This variant keeps the invoicing costs and adds the storage sum and the logistics
            // surcharge in place of the other process steps.
            var processcostKK = rechnungTOTALSUM + processcost1SUM + logistiK;
            var difProcessCost = proCost - processcostKK;
            // Only this percentage is rounded to two decimals. The other percentages keep full
            // decimal precision. A proCost of 0 throws DivideByZeroException in every percentage
            // below.
            var difProcessCostPercent = Math.Round(difProcessCost * allgemeinerZuschlag / proCost, 2);
            var gesamtkostenKK = processcostKK + einkaufsvolumen;
            var difGesCost = gesamtkostenProMonat - gesamtkostenKK;
            // The total-cost percentages divide by gesamtkostenProMonat, which includes the
            // purchase volume. They are therefore smaller than the process-cost percentages for
            // the same difference.
            var difGesCostPercent = difGesCost * allgemeinerZuschlag / gesamtkostenProMonat;

            var manBesPer = item.Manuell_PeriodeBestellung;

            // RFID
            var rfidProcessCostSubDif = logistiK + rechnungTOTALSUM + processcost2SUM;
            // The provision fee shown for RFID is the RFID component sum alone, after the
            // per-period division.
            var rfidBereitstellungsgebuhr = processcost2SUM;
            // This adds the same three terms as rfidProcessCostSubDif, so both values are always
            // equal.
            var rfidProcessCost = rechnungTOTALSUM + processcost2SUM + logistiK;
            var rfidGesamtkosten = rfidProcessCost + einkaufsvolumen;
            var rfidDifProcessCost = proCost - rfidProcessCostSubDif;
            var rfidDifProcessCostPercent = rfidDifProcessCost * allgemeinerZuschlag / proCost;
            var rfidDifGesCost = gesamtkostenProMonat - rfidGesamtkosten;
            var rfidDifGesCostPercent = rfidDifGesCost * allgemeinerZuschlag / gesamtkostenProMonat;

            // iStorage RFID
            var iStorRfidBereitstellungsgebuhr = processcost1SUM + processcost2SUM;
            var iStorRfidProcessCost = rechnungTOTALSUM + processcost1SUM + processcost2SUM + logistiK;
            var iStorRfidDifProcessCost = proCost - iStorRfidProcessCost;
            var iStorRfidDifProcessCostPercent = iStorRfidDifProcessCost * 100 / proCost;
            var iStorRfidGesamtkosten = iStorRfidProcessCost + einkaufsvolumen;
            var iStorRfidDifGesCost = gesamtkostenProMonat - iStorRfidGesamtkosten;
            var iStorRfidDifGesCostPercent = iStorRfidDifGesCost * allgemeinerZuschlag / gesamtkostenProMonat;

            // SECO
            var secoImplementierung = (seideScanner300B60m + seideFormel19) / 3;
            // SECO uses seideProcess in place of the component sums and adds no logistics
            // surcharge.
            var secoProcessCost = rechnungTOTALSUM + seideProcess + secoImplementierung;
            var secoGesamtkosten = secoProcessCost + einkaufsvolumen;
            var secoDifProcessCost = proCost - secoProcessCost;
            var secoDifProcessCostPercent = secoDifProcessCost * 100 / proCost;
            var secoDifGesCost = gesamtkostenProMonat - secoGesamtkosten;
            var secoDifGesCostPercent = secoDifGesCost * allgemeinerZuschlag / gesamtkostenProMonat;

            var timeDif = foreignTime - fenlaviaTime;
            // Integer arithmetic truncates at every step. For example, 10.9 and 3.2 become 10 and
            // 3, so 700 / 10 = 70. A foreignTime below 1 makes the divisor 0 and throws.
            var timeDifPercent = ((int)foreignTime - (int)fenlaviaTime) * 100 / (int)foreignTime;

            // Each pie holds the variant's cost first and the current proCost second. The chart
            // page relies on that order.
            double[] MyProcessCosts = { (double)processcostKK, (double)proCost };
            double[] MyRFIDProcessCosts = { (double)rfidProcessCost, (double)proCost };
            double[] MyRFIDISTORProcessCosts = { (double)iStorRfidProcessCost, (double)proCost };
            double[] MySECOProcessCosts = { (double)secoProcessCost, (double)proCost };

            return new Details
            {
                Id = item.Id,
                SMBedarfsermittlungSum = bedarfsanforderungTOTALSUM,
                LieferantTOTALSUM = lieferantenTOTALSUM,
                BestellungTOTALSUM = bestellungTOTALSUM,
                WareneingangTOTALSUM = wareneingangTOTALSUM,
                RechnungTOTALSUM = rechnungTOTALSUM,
                Ber_Gebuehr = processcost1SUM,
                Ber_Total_SUM = berTOTALSUM,
                LagerungSumme = lagerungSumme,
                BewirtAufschlag = logistiK,
                ProcesscostTotalSum = processcostTotalSum,
                ProCost = proCost,
                Einkaufsvolumen = einkaufsvolumen,
                GesamtkostenProMonat = gesamtkostenProMonat,
                ProcesscostKK = processcostKK,
                DifProcessCost = difProcessCost,
                DifProcessCostPercent = difProcessCostPercent,
                GesamtkostenKK = gesamtkostenKK,
                DifGesCost = difGesCost,
                DifGesCostPercent = difGesCostPercent,
                LogistikaufschlagPercent2 = (int)logistiKaufschlag,
                ManBesPer = manBesPer,
                Implementierung = implementierung,
                foreignTime = foreignTime,
                fenlaviaTime = fenlaviaTime,
                timeDif = timeDif,
                timeDifPercent = timeDifPercent,
                SonderBeschaffung = item.Manuell_Sonderbeschaffung.Value,
                RFID_Processcost = rfidProcessCost,
                RFID_Bereitstellungsgebuhr = rfidBereitstellungsgebuhr,
                RFID_ProcessCostSubDif = rfidProcessCostSubDif,
                RFID_Gesamtkosten = rfidGesamtkosten,
                RFID_DifGesCost = rfidDifGesCost,
                RFID_DifProcessCostPercent = rfidDifProcessCostPercent,
                RFID_DifProcessCost = rfidDifProcessCost,
                RFID_DifGesCostPercent = rfidDifGesCostPercent,
                iStorRFID_Bereitstellungsgebuhr = iStorRfidBereitstellungsgebuhr,
                iStorRFID_DifGesCost = iStorRfidDifGesCost,
                iStorRFID_DifGesCostPercent = iStorRfidDifGesCostPercent,
                iStorRFID_DifProcessCost = iStorRfidDifProcessCost,
                iStorRFID_DifProcessCostPercent = iStorRfidDifProcessCostPercent,
                iStorRFID_Gesamtkosten = iStorRfidGesamtkosten,
                iStorRFID_Processcost = iStorRfidProcessCost,
                Seco_Bereitstellungsgebuhr = seideProcess,
                Seco_DifGesCost = secoDifGesCost,
                Seco_DifGesCostPercent = secoDifGesCostPercent,
                Seco_DifProcessCost = secoDifProcessCost,
                Seco_DifProcessCostPercent = secoDifProcessCostPercent,
                Seco_Gesamtkosten = secoGesamtkosten,
                Seco_Implementierung = secoImplementierung,
                Seco_Processcost = secoProcessCost,
                iStoragePie = MyProcessCosts,
                RFIDPie = MyRFIDProcessCosts,
                iStorageRFIDPie = MyRFIDISTORProcessCosts,
                SECOPie = MySECOProcessCosts
            };
        }
    }

}
