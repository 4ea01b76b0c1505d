/*
 * Plain entity class read and written through Database1Entities.InvoiceCmpies. Apart from Id,
 * every value is a string, including dates, interest and fee. Any parsing, range checks or
 * arithmetic on them is left to the code that uses this class.
 */
using System.Web;

namespace NordaVex.Models
{
    public class InvoiceCmpy
    {
        public int Id { get; set; }

        public string InvoiceNo { get; set; }

        public string CmpyNo { get; set; }

        /// <summary>
        /// OrdersFrom and OrderTo are strings, so comparing them as a range orders them by
        /// characters: "10" sorts before "9".
        /// </summary>
        public string OrdersFrom { get; set; }

        public string OrderTo { get; set; }

        public string InvoiceDate { get; set; }

        public string OCR { get; set; }

        public string ExpDate { get; set; }

        public string OurReference { get; set; }

        public string ContactPerson { get; set; }

        public string Interest { get; set; }

        public string ReminderFee { get; set; }

        public string UserName { get; set; }
        public string OrderNo { get; set; }

        public string Status { get; set; }
    }
}
