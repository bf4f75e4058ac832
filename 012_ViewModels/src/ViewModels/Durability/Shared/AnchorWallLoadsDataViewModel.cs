/*
 * Adapts the shared loads data view to the anchor wall of the current scenario. It points the wall
 * at the scenario's anchor wall and hides the VEd value. While the view is editable, the moment is
 * read from and written to Model.MEdManual, with a factor of 1000 between the stored number and
 * the force.
 */
using Business.Durability.Interface;
using Business.Interfaces;
using Business.Shared.Interface;
using Common.Configuration;
using GalaSoft.MvvmLight.Messaging;
using System.Linq;

namespace ViewModels.ViewModels.Durability.Shared
{
    #region AnchorWallLoadsDataViewModel
    /// <summary>
    ///     Anchor Wall Loads data view.
    /// </summary>
    /// <seealso cref="ViewModels.ViewModels.Durability.Shared.IAnchorWallLoadsDataViewModel" />
    public class AnchorWallLoadsDataViewModel : LoadsDataViewModel, IAnchorWallLoadsDataViewModel
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AnchorWallLoadsDataViewModel" /> class.
        /// </summary>
        /// <param name="messenger">The Messenger</param>
        /// <param name="load">The load</param>
        public AnchorWallLoadsDataViewModel(IMessenger messenger, ILoads load):base(load, messenger)
        {
        }

        #endregion

        protected override UnitsNet.Force _mEd 
        {
            get
            {
                if (IsEditable)
                {
                    // The stored number is taken as kilonewtons and scaled up by 1000. A MEdManual
                    // of 2 gives 2000 kN, and the setter divides by 1000 again, so it stores 2
                    // back.
                    return UnitsNet.Force.FromKilonewtons(Model.MEdManual) * 1000d;
                }
                return base._mEd;
            }
            set 
            {
                Model.MEdManual = value.Kilonewtons / 1000d;
            }
        }

        protected override IWall _wall
        {
            get
            {
                return _scenarioManager.CurrentScenario.AnchorWall;
            }
        }
        public override bool IsEditable 
        {
            get
            {
                // Editing is allowed when anchor mode is configured. It is also allowed when an
                // anchor is selected and no load on this wall lies at that anchor's anchor-wall
                // level.
                return ConfigurationHandler.DurabilityIsAnchorMode || (_scenarioManager.CurrentScenario.AnchorSelected != null && !_wall.Loads.Any(x=>x.Z == _scenarioManager.CurrentScenario.AnchorSelected.ZAnchorWall));
            }
        }

        public override bool ShowVed => false;
    }
    #endregion
}
