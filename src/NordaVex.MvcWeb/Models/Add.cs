/*
 * Holds one record's values as plain auto-properties with no setter checks, so null or any text is
 * stored as given.
 */
namespace NordaVex.Models
{
    public partial class Add
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Name { get; set; }
        public string phoneNo { get; set; }
        public string Provience { get; set; }
        public string City { get; set; }
        /// <summary>
        /// ImagePath is only a string and nothing here checks that it points anywhere.
        /// </summary>
        public string ImagePath { get; set; }
    
    
    }
}
