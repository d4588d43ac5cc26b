/*
 * Contract for objects whose path string can be read and replaced.
 */
namespace FenteTro
{
    public interface ICanSetPathProperty
    {
        string Path { get; set; }
    }
}
