using Business.Durability.Anchor;
using Business.Durability.Interface;
using Kernel.Durability.Anchoring.Eurocode.AnchorFixation.Interfaces;
using UnitsNet;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Anchor.Results
{
    /// <summary>
    /// This has no state of its own. All refresh behaviour comes from the base Update.
    /// </summary>
    public class BoltResultViewModel : AbstractAnchorResultViewModel, IBoltResultViewModel
    {
        public BoltResultViewModel()
        {

        }

        public override void ResetValues()
        {
        }

        public override void SyncWithModel()
        {
        }

        public override void Update()
        {
            // The base refresh is kept so bindings on inherited properties still update.
            base.Update();
        }
    }
}
