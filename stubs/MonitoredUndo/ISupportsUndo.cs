// Stand-in for MonitoredUndo.ISupportsUndo: an object whose changes are recorded under an undo root.
namespace MonitoredUndo
{
    /// <summary>
    /// Implemented by objects whose changes are recorded; the root names the undo history they belong to.
    /// </summary>
    public interface ISupportsUndo
    {
        /// <summary>
        /// The key of the undo history (see <see cref="UndoService"/>).
        /// </summary>
        object GetUndoRoot();
    }
}
