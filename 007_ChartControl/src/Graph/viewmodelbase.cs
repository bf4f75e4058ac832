using System;
using System.ComponentModel;

namespace ChartControl.Graph
{
    /// <summary>
    /// Base for view models bound from XAML. Raises PropertyChanged with the given name, which must
    /// match the property name exactly.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        #region Events

        //Properties notification
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Methods

        /// <summary>
        /// Raise the PropertyChanged event for the given property
        /// </summary>
        /// <param name="propertyName">the name of the property</param>
        protected void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Same effect as NotifyPropertyChanged.
        /// </summary>
        protected void NotifyPropertyChangedExplicit(String propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }

}
