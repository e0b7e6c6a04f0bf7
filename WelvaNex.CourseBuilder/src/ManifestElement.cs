/*
 * Declares an empty ManifestElement class with only a parameterless constructor.
 */
namespace WelvaNex.CourseBuilder
{
    public class ManifestElement
    {
        public ManifestElement() { }
    }
}
