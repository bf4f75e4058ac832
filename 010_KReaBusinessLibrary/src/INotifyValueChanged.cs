/*
 * Raises ValueUpdated through a standard EventHandler when a value changes.
 */
using System;

namespace KReaBusinessLibrary
{
    public interface INotifyValueChanged
    {
        event EventHandler ValueUpdated;
    }
}
