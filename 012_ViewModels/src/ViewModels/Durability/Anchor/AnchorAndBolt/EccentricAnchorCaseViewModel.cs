/*
 * Presents an eccentric anchor case, reading the anchor and bolt counts and the swivel flag from
 * the case cast to IEccentricAnchorCase. Title combines case name, anchor count and an optional
 * bolt part. For example, case C with 2 anchors and no bolts gives "Eccentric_C_2_Anchor", and
 * with 1 bolt gives "Eccentric_C_2_Anchor_1_Bolt". DisplayedTitle translates only the case name.
 */
using Business.Durability.Anchor;
using Business.Durability.Interface;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using Unity;

namespace ViewModels.ViewModels.Durability.Anchor.AnchorAndBolt
{
    public class EccentricAnchorCaseViewModel : AnchorCaseViewModel, IEccentricAnchorCaseViewModel
    {
        /// <summary>
        /// The cast is re-evaluated on each read, so it follows the base class's AnchorCase.
        /// </summary>
        public IEccentricAnchorCase EccentricAnchorCase => AnchorCase as IEccentricAnchorCase;

        public EccentricAnchorCaseViewModel()
        {
        }

        [InjectionConstructor]
        public EccentricAnchorCaseViewModel(IMessenger messenger, IAnchorCase anchorCase)
            : base(messenger, anchorCase)
        {

        }

        public int NumberOfAnchor => EccentricAnchorCase.NumberOfAnchor;
        public int NumberOfBolt => EccentricAnchorCase.NumberOfBolt;
        public bool IsSwivelPresent => EccentricAnchorCase.IsSwivelPresent;

        /// <summary>
        /// Returns the formatted string for the bolt part of the title.
        /// </summary>
        private string TitleBoltPart => NumberOfBolt == 0 ? "" : $"_{NumberOfBolt}_Bolt";
        

        /// <summary>
        /// Returns the title of the case.
        /// </summary>
        public override string Title => $"Eccentric_{EccentricAnchorCase.Case.ToString()}_{NumberOfAnchor}_Anchor{TitleBoltPart}";

        /// <summary>
        /// Gets the translated title of the case.
        /// </summary>
        public override string DisplayedTitle => LanguageProvider.Get(EccentricAnchorCase.Case.ToString());

        public override void Update()
        {
            base.Update();
            // These notices follow the base refresh so the counts update along with the title.
            RaisePropertyChanged("NumberOfAnchor");
            RaisePropertyChanged("NumberOfBolt");
        }
    }
}
