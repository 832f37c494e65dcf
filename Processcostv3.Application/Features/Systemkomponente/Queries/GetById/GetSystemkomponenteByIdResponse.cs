/*
 * Detail shape for one Systemkomponenten record. It has the same fields as the paged list row,
 * including the AutomatenArtId/AutomatenArtName spelling and the names of both linked types.
 */
using System.ComponentModel;

namespace Processcostv3.Application.Features.Systemkomponente.Queries.GetById
{
    public class GetSystemkomponenteByIdResponse
    {
        public int Id { get; set; }
        public int Version { get; set; }
        public string Name { get; set; }
        public int AutomatenArtId { get; set; }
        public string AutomatenArtName { get; set; } 
        public string WISArtikel { get; set; }

        /// <summary>
        /// Shown under the label Größenbezeichnung where display metadata is used.
        /// </summary>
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
