/*
 * Holds the same four values as BuyNewCar plus carModel and carColor, all settable without checks.
 */
namespace NordaVex.Models
{
    public partial class BuyOldCar
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string phoneNo { get; set; }
        public string carModel { get; set; }
        public string carColor { get; set; }
    }
}
