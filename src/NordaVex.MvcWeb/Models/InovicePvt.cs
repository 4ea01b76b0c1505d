/*
 * Plain entity class for one invoice record. Every field except Id is a string, so dates, interest
 * and fees are neither parsed nor validated here.
 */
using System.Web;

namespace NordaVex.Models
{
    public class InovicePvt
    {
        public int Id { get; set; }

        public string InvoiceNo { get; set; }

        public string OrderNo { get; set; }

        public string OCR { get; set; }

        /// <summary>
        /// Stored as text, so sorting or comparing these dates is done on the characters, not on
        /// calendar order.
        /// </summary>
        public string InvoiceDate { get; set; }

        public string ExpDate { get; set; }

        public string OurRefernce { get; set; }

        public string InterestRate { get; set; }

        public string RemainderFee { get; set; }

        public string UserName { get; set; }

        public string Status { get; set; }
    }
}
