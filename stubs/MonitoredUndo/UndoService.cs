// Stand-in for MonitoredUndo.UndoService: one undo history per root object.
using System.Collections.Generic;

namespace MonitoredUndo
{
    /// <summary>
    /// Hands out the <see cref="UndoRoot"/> of a root object, creating it on first use.
    /// </summary>
    public class UndoService
    {
        private readonly Dictionary<object, UndoRoot> _roots = new Dictionary<object, UndoRoot>();

        public static UndoService Current { get; } = new UndoService();

        public UndoRoot this[object root]
        {
            get
            {
                if (root == null)
                {
                    return null;
                }

                lock (_roots)
                {
                    if (!_roots.TryGetValue(root, out var undoRoot))
                    {
                        undoRoot = new UndoRoot(root);
                        _roots.Add(root, undoRoot);
                    }

                    return undoRoot;
                }
            }
        }
    }
}
