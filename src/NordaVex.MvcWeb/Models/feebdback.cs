/*
 * Plain data record holding an integer Id with a name, email and message string.
 */
namespace NordaVex.Models
{
    public partial class feebdback
    {
        public int Id { get; set; }
        public string name { get; set; }
        public string email { get; set; }
        public string message { get; set; }
    }
}
