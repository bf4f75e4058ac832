// Stand-in for MonitoredUndo.UndoRoot: the undo and redo stacks of one root.
using System;
using System.Collections.Generic;

namespace MonitoredUndo
{
    /// <summary>
    /// The undo history of one root object: changes are pushed on the undo stack, undoing moves
    /// them to the redo stack, a new change empties the redo stack.
    /// </summary>
    public class UndoRoot
    {
        private readonly Stack<ChangeSet> _undoStack = new Stack<ChangeSet>();
        private readonly Stack<ChangeSet> _redoStack = new Stack<ChangeSet>();

        public UndoRoot(object root)
        {
            Root = root;
        }

        public object Root { get; }

        public IEnumerable<ChangeSet> UndoStack => _undoStack;

        public IEnumerable<ChangeSet> RedoStack => _redoStack;

        public bool CanUndo => _undoStack.Count > 0;

        public bool CanRedo => _redoStack.Count > 0;

        /// <summary>
        /// True while an undo or redo writes back values: changes made then are not recorded.
        /// </summary>
        public bool IsUndoingOrRedoing { get; private set; }

        public event EventHandler UndoStackChanged;

        public event EventHandler RedoStackChanged;

        public void AddChange(Change change, string description)
        {
            if (IsUndoingOrRedoing)
            {
                return;
            }

            var changeSet = new ChangeSet(Root, description);
            changeSet.Add(change);
            Push(changeSet);
        }

        public void Undo()
        {
            if (!CanUndo)
            {
                return;
            }

            var changeSet = _undoStack.Pop();
            Replay(changeSet.Undo);
            _redoStack.Push(changeSet);
            UndoStackChanged?.Invoke(this, EventArgs.Empty);
            RedoStackChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Redo()
        {
            if (!CanRedo)
            {
                return;
            }

            var changeSet = _redoStack.Pop();
            Replay(changeSet.Redo);
            _undoStack.Push(changeSet);
            UndoStackChanged?.Invoke(this, EventArgs.Empty);
            RedoStackChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Clear()
        {
            _undoStack.Clear();
            _redoStack.Clear();
            UndoStackChanged?.Invoke(this, EventArgs.Empty);
            RedoStackChanged?.Invoke(this, EventArgs.Empty);
        }

        private void Push(ChangeSet changeSet)
        {
            _undoStack.Push(changeSet);
            UndoStackChanged?.Invoke(this, EventArgs.Empty);
            if (_redoStack.Count > 0)
            {
                _redoStack.Clear();
                RedoStackChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        private void Replay(Action action)
        {
            IsUndoingOrRedoing = true;
            try
            {
                action();
            }
            finally
            {
                IsUndoingOrRedoing = false;
            }
        }
    }
}
