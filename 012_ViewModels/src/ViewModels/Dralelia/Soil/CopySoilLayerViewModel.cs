/*
 * Soil layer row used by the copy side lists, whose characteristics are editable only when the
 * owning dialog's soil type is LayerBehindGuideSpace.
 */
using Business.Dralelia.Interface;
using Common.Enums;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.Soil
{
    public class CopySoilLayerViewModel : SoilLayerViewModel
    {
        #region Fields

        private readonly ISoilDatabaseViewModel _soilDatabase;

        #endregion Fields

        #region Constructors
        public CopySoilLayerViewModel(IMessenger messenger, ISoilLayer soiLayer, ISoil soil, ISoilDatabaseViewModel soilDatabase) 
            : base(messenger, soiLayer, soil, SideType.BackSide)
        {
            _soilDatabase = soilDatabase;
        }
        #endregion Constructors

        public override bool AreCharacteristicsEditable
        {
            get
            {
                // Read on each access, so changing the dialog's SoilType changes the answer; any
                // other type, LayerInGuideSpace included, gives false.
                return _soilDatabase.SoilType == SoiLayerType.LayerBehindGuideSpace;
            }
        }

        

    }
}
