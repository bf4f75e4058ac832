/*
 * Sink side of a source/sink pairing: a sink raises NeedSaveTo and Dies, and receives updated,
 * save-to and unsubscribe callbacks carrying the source object.
 */
using System;

namespace KReaBusinessLibrary
{
    public interface IEventSinkBase
    {
        event Action<IEventSinkBase> NeedSaveTo;
        event Action<IEventSinkBase, Type> Dies;

        void FireDies();
        void FireNeedSaveTo();
    }

    public interface IEventSink<T> : IEventSinkBase
    {
        void OnDataUpdated(T i_mySourceObject);
        void OnSaveToData(T i_mySourceObject);
        void OnShallUnsubscribe(T i_mySourceObject);
    }
}
