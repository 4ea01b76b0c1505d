/*
 * Carries an Id, Name, Email and phoneNo as unchecked settable values.
 */
namespace NordaVex.Models
{
    public partial class BuyNewCar
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string phoneNo { get; set; }
    }
}
