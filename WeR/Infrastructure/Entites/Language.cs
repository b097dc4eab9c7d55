/*
 * Holds a language's id, culture name and display name; no behaviour.
 */
namespace WeR.Infrastructure.Entites
{
    public class Language
    {
        public int LanguageId { get; set; }

        public string CultureName { get; set; }

        public string Name { get; set; }
    }
}
