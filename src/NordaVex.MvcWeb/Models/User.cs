/*
 * Account record whose fields are all plain strings. role and type are free text, and nothing here
 * checks that PIN and re_enter match.
 */
using System.Web;

namespace NordaVex.Models
{
    public class User
    {
        public int Id { get; set; }
        public string userName { get; set; }
        public string PIN { get; set; }
        public string re_enter { get; set; }
        public string email { get; set; }
        public string firstName { get; set; }
        public string surName { get; set; }
        public string role { get; set; }
        public string type { get; set; }
    }
}
