// Stand-in for MonitoredUndo's change records: one undoable change of a property or a collection.
using System;

namespace MonitoredUndo
{
    /// <summary>
    /// One recorded change, able to put its target back as it was before or after.
    /// </summary>
    public class Change
    {
        private readonly Action _undo;
        private readonly Action _redo;

        public Change(object target, string propertyName, Action undo, Action redo)
        {
            Target = target;
            PropertyName = propertyName;
            _undo = undo;
            _redo = redo;
        }

        public object Target { get; }

        public string PropertyName { get; }

        public void Undo()
        {
            _undo();
        }

        public void Redo()
        {
            _redo();
        }
    }
}
