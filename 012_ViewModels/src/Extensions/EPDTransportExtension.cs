using Business.Durability.EPD;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.ViewModels.Durability.EPD;

namespace ViewModels.Extensions
{
    /// <summary>
    /// Extension for EPDTransport
    /// </summary>
    public static class EPDTransportExtension
    {
        #region Methods

        /// <summary>
        /// Extension for the mapping back
        /// </summary>
        /// <param name="model">Model in</param>
        /// <returns>Viewmodel out</returns>
        public static IEPDTransportLineViewModel MapBack(this IEPDTransportLine model)
        {
            // The messenger comes from the global service locator, so this mapping only works once
            // the locator has been set up with an IMessenger.
            var epdTransportLineViewModel = new EPDTransportLineViewModel(ServiceLocator.Current.GetInstance<IMessenger>())
            {
                Id = model.Id,
                Languages = model.Languages
            };
            // Only Id and Languages are copied; any other state on the view model keeps the
            // defaults from its constructor.
            return epdTransportLineViewModel;
        }

        #endregion
    }
}
