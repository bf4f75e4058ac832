// Stands in for WPF's System.Windows.Input.InputGesture, KeyGesture and InputGestureCollection
// under Mono, for the tests: the key and modifiers of a shortcut, held.
using System.Collections.ObjectModel;

namespace System.Windows.Input
{
    public abstract class InputGesture
    {
    }

    public class KeyGesture : InputGesture
    {
        public KeyGesture(Key key, ModifierKeys modifiers)
        {
            Key = key;
            Modifiers = modifiers;
        }

        public Key Key { get; }

        public ModifierKeys Modifiers { get; }
    }

    public sealed class InputGestureCollection : Collection<InputGesture>
    {
        public new int Add(InputGesture inputGesture)
        {
            base.Add(inputGesture);
            return Count - 1;
        }
    }
}
