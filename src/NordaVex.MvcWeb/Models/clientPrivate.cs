/*
 * Plain data record that pairs an integer Id with a vehicle's licence plate and chassis number and
 * a person's name, phone, mobile, email and postal address, all held as strings.
 */
namespace NordaVex.Models
{
    public partial class clientPrivate
    {
        public int Id { get; set; }
        public string licensePlate { get; set; }
        public string chassiNo { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string phoneNo { get; set; }
        public string mobile { get; set; }
        public string email { get; set; }
        public string streetAddress { get; set; }
        public string postcode { get; set; }
        public string city { get; set; }
        public string country { get; set; }
    }
}
