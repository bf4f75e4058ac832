/*
 * Source side: raises Updated, SaveTo and ShallUnsubscribe, and reacts when a sink requests saving
 * or dies.
 */
using System;

namespace KReaBusinessLibrary
{
    public interface IEventSource<T>
    {
        event Action<T> Updated;
        event Action<T> SaveTo;
        event Action<T> ShallUnsubscribe;

        void OnNeedSaveTo(IEventSinkBase i_mySinkObject);
        void OnDies(IEventSinkBase i_myObject, Type i_mySourceType);
    }
}
