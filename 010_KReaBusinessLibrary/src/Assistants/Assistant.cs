/*
 * Base class for the calculation assistants. Each subclass checks its inputs in CheckIntegrity and
 * records problems in ErrorMessages, which the constructor creates and whose HasError gives the
 * result of the check. Listeners subscribe to Updated, SaveTo and ShallUnsubscribe. OnNeedSaveTo
 * raises the save and then the update, and OnDies detaches the listeners.
 */
using System;
using KReaBusinessLibrary.ConvertibleData;
using KReaBusinessLibrary.Printing.LineToPrintWizards;

namespace KReaBusinessLibrary.Assistants
{
    public abstract class Assistant : IEventSource<Assistant>
    {
        public abstract bool CheckIntegrity();

        #region propriétés

        public ErrorMessages ErrorMessages { get; set; }

        #endregion propriétés

        #region IEventSource

        public event Action<Assistant> Updated;
        public event Action<Assistant> SaveTo;

        public event Action<Assistant> ShallUnsubscribe;

        public bool HasError
        {
            get
            {
                return ErrorMessages.HasError;
            }
        }

        /// <summary>
        /// SaveTo and Updated are raised only when they have a subscriber.
        /// </summary>
        public void OnNeedSaveTo(IEventSinkBase mySinkObject)
        {
            if (SaveTo != null)
                SaveTo(this);
            // qd le donnée SaveTo est appelé, on met à jour les autres assistants
            if (Updated!=null)
                Updated(this);
        }

        /// <summary>
        /// A null source type matches any assistant. Otherwise only the exact runtime type matches,
        /// so a call naming a base type leaves derived assistants subscribed. Updated and SaveTo
        /// are detached first, then ShallUnsubscribe is raised once before its own list is cleared.
        /// </summary>
        public void OnDies(IEventSinkBase mySinkObject, Type mySourceType )
        {
            if(mySourceType==null || mySourceType == this.GetType())
            {
                Updated = null;
                SaveTo = null;
                if (ShallUnsubscribe != null)
                    ShallUnsubscribe(this);
                ShallUnsubscribe = null;
            }
         
        }
        

        #endregion IEventSource

        protected Assistant()
        {
            ErrorMessages = new ErrorMessages();
        }

        #region Méthodes publiques

        /// <summary>
        /// The message goes to both the assistant's list, which drives HasError, and the field's
        /// own list. A null data records it on the assistant only.
        /// </summary>
        public void AddError(Data data, string message)
        {
            ErrorMessages.Add(message);
            if (data != null)
                data.ErrorMessages.Add(message);
        }

        #endregion Méthodes publiques
    }
}
