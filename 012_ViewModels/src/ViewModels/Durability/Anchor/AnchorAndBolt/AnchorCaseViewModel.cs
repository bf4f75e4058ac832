/*
 * Shows one anchor case: two presence flags read through the injected IAnchorCase, and a case
 * picture loaded from a PNG named after the Title that derived classes supply. Update raises
 * change notifications for the two flags, the picture and DisplayedTitle, so the view reads them
 * again.
 */
using System.Windows.Media.Imaging;
using Business.Durability.Anchor;
using Business.Durability.Interface;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.IO;
using ViewModels.Shared;
using Unity;

namespace ViewModels.ViewModels.Durability.Anchor.AnchorAndBolt
{
    public abstract class AnchorCaseViewModel : HandleDataViewModel<IDurabilityScenario>, IAnchorCaseViewModel
    {
        /// <summary>
        /// Passes a null messenger and RegisterToken.None and leaves AnchorCase null, so
        /// IsBoltPresent and IsWalingPresent need the injected constructor.
        /// </summary>
        public AnchorCaseViewModel():base(null, Common.Enums.RegisterToken.None)
        {

        }

        [InjectionConstructor]
        public AnchorCaseViewModel(IMessenger messenger, IAnchorCase anchorCase)
            : base(messenger, Common.Enums.RegisterToken.All)
        {
            AnchorCase = anchorCase;
        }

        public IAnchorCase AnchorCase { get; }

        public BitmapImage ImageCase
        {
            get
            {
                // The path is built from the application base directory; a Title of Case1 gives
                // <base>/AnchorCase/Case1.png. A new BitmapImage is created on each read, and null
                // is returned when the file is absent.
                string pngPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AnchorCase/" + Title + ".png");
                if (File.Exists(pngPath))
                {
                    return new BitmapImage(new Uri(pngPath));
                }
                return null;
            }

        }

        public bool IsBoltPresent
        {
            get
            {
                return AnchorCase.IsBoltPresent;
            }
        }

        public bool IsWalingPresent
        {
            get
            {
                return AnchorCase.IsWalingPresent;
            }
        }
        public abstract string Title { get; }
        public abstract string DisplayedTitle { get; }

        public override void ResetValues()
        {

        }

        public override void SyncWithModel()
        {

        }
        public override void Update()
        {
            RaisePropertyChanged(nameof(IsWalingPresent));
            RaisePropertyChanged(nameof(IsBoltPresent));
            RaisePropertyChanged(nameof(ImageCase));
            RaisePropertyChanged(nameof(DisplayedTitle));
        }
    }
}
