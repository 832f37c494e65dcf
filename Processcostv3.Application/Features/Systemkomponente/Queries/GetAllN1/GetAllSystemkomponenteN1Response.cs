/*
 * Item of the unpaged list, filled by AutoMapper from Systemkomponenten. Unlike the paged and
 * by-Id responses, it spells the type fields AutomatenArtenId and AutomatenArtenName. That
 * difference matters for name-based mapping and for clients that read both shapes.
 */
using System.ComponentModel;

namespace Processcostv3.Application.Features.Systemkomponente.Queries.GetAllN1
{
    public class GetAllSystemkomponenteN1Response
    {
        public int Id { get; set; }
        public int Version { get; set; }
        public string Name { get; set; }
        public int AutomatenArtenId { get; set; }
        public string AutomatenArtenName { get; set; }
        public string WISArtikel { get; set; }

        [DisplayName("Größenbezeichnung")]
        public string Bezeichnung { get; set; }
        public decimal WISPFEP { get; set; }
        public decimal DefaultPrice { get; set; }
        public decimal RNDefaultPrice { get; set; }
        public int SystemkomponentenArtenId { get; set; }
        public string SystemkomponentenArtenName { get; set; }
        public bool ItemReadOnly { get; set; }
    }
}
