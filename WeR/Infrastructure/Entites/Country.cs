/*
 * Holds a country's id and name, with no behaviour of its own.
 */
namespace WeR.Infrastructure.Entites
{
    public class Country
    {
        public int CountryId { get; set; }

        public string Name { get; set; }
    }
}
