/*
 * Encodes a Project into the given output file.
 */
namespace KReaBusinessLibrary
{
    public interface IProjectEncoder
    {
        void Encode(Project projet, string outputFile);
    }
}
