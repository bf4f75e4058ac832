// Stand-in for MonitoredUndo.ChangeSet: the changes undone or redone in one step.
using System.Collections.Generic;
using System.Linq;

namespace MonitoredUndo
{
    /// <summary>
    /// A described group of changes, undone and redone together.
    /// </summary>
    public class ChangeSet
    {
        private readonly List<Change> _changes = new List<Change>();

        public ChangeSet(object document, string description)
        {
            Document = document;
            Description = description;
        }

        public object Document { get; }

        public string Description { get; }

        public IEnumerable<Change> Changes => _changes;

        internal void Add(Change change)
        {
            _changes.Add(change);
        }

        internal void Undo()
        {
            foreach (var change in Enumerable.Reverse(_changes))
            {
                change.Undo();
            }
        }

        internal void Redo()
        {
            foreach (var change in _changes)
            {
                change.Redo();
            }
        }

        public override string ToString()
        {
            return Description;
        }
    }
}
