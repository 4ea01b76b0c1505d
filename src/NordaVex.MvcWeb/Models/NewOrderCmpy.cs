using System;
using System.Web;

namespace NordaVex.Models
{
    /// <summary>
    /// Plain entity class for one order record. All fields except Id and dateTime are free text,
    /// and none of them is validated here.
    /// </summary>
    public class NewOrderCmpy
    {
        public int Id { get; set; }

        public string licensePlate { get; set; }

        public string chassiNo { get; set; }

        public string companyList { get; set; }

        public string contactPerson { get; set; }

        public string serviceCategory { get; set; }

        public string service { get; set; }

        public string choosenService { get; set; }

        public string orderDescription { get; set; }

        public string status { get; set; }

        /// <summary>
        /// Nullable, so a row can be stored with no timestamp; readers must check HasValue before
        /// using it.
        /// </summary>
        public Nullable<System.DateTime> dateTime { get; set; }

        public string User { get; set; }
    }
}
