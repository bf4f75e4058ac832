/*
 * Reads a Project from a file path and saves one to a path.
 */
namespace KReaBusinessLibrary
{
    public interface IProjectCodec
    {
        Project Read(string fromFile);
        void Save(Project project, string toFile);
    }
}
