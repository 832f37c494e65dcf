/*
 * Row shape for the paged list: the Systemkomponenten columns plus the display names of the linked
 * AutomatenArten and SystemkomponentenArten, filled by the projection in
 * GetAllSystemkomponenteQueryHandler.
 */
using System;
using System.ComponentModel;

namespace Processcostv3.Application.Features.Systemkomponente.Queries.GetAll
{
    public class GetAllSystemkomponenteResponse
    {
        public int Id { get; set; }
        public int Version { get; set; }
        public string Name { get; set; }
        public int AutomatenArtId { get; set; }
        public string AutomatenArtName { get; set; }
        public string WISArtikel { get; set; }

        /// <summary>
        /// DisplayName gives Bezeichnung the label Größenbezeichnung wherever display metadata is
        /// read.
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
