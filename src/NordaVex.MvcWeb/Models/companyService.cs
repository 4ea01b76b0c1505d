/*
 * Service price record. Both prices are nullable doubles: either may be missing, and sums can show
 * binary rounding such as 0.1 + 0.2 giving 0.30000000000000004.
 */
using System;
using System.Web;

namespace NordaVex.Models
{
    public class companyService
    {
        public int Id { get; set; }
        public string chooseCategory { get; set; }
        public string chooseService { get; set; }
        public string serviceName { get; set; }
        public Nullable<double> priceVAT { get; set; }
        public Nullable<double> priceInc { get; set; }
        public string companyName { get; set; }
    }
}
