/*
 * Service price record with no company field. Each price is a nullable double, so callers must
 * handle null before doing arithmetic with it.
 */
using System;
using System.Web;

namespace NordaVex.Models
{
    public class privateService
    {
        public int Id { get; set; }
        public string chooseCategory { get; set; }
        public string chooseServiceType { get; set; }
        public string serviceName { get; set; }
        public Nullable<double> priceVAT { get; set; }
        public Nullable<double> priceInc { get; set; }
    }
}
