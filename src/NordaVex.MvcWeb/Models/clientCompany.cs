/*
 * Gathers companyName with orgNo, customerNumber, a contactPerson, phone, mobile, compyPhone,
 * compyFax, email and a postal address into one record of unchecked settable properties.
 */
namespace NordaVex.Models
{
    public partial class clientCompany
    {
        public int Id { get; set; }
        /// <summary>
        /// orgNo, like postcode and the phone fields, is a string, so leading zeros are kept but no
        /// format is enforced.
        /// </summary>
        public string orgNo { get; set; }
        public string companyName { get; set; }
        public string customerNumber { get; set; }
        public string contactPerson { get; set; }
        public string phone { get; set; }
        public string mobile { get; set; }
        public string compyPhone { get; set; }
        public string compyFax { get; set; }
        public string email { get; set; }
        public string streetAddress { get; set; }
        public string postcode { get; set; }
        public string city { get; set; }
        public string country { get; set; }
    }
}
