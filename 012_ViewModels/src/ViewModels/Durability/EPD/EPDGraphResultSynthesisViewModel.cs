/*
 * Fills the result synthesis's Lines with chart-capable line view models, one for each model line
 * in ResultSynthesis.Lines, and inherits everything else from EPDResultSynthesisViewModel.
 */
using Business.Durability.EPD;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Messages;

namespace ViewModels.ViewModels.Durability.EPD
{
    public class EPDGraphResultSynthesisViewModel : EPDResultSynthesisViewModel, IEPDGraphResultSynthesisViewModel
    {
        public EPDGraphResultSynthesisViewModel(IMessenger messenger, IEPDScenario epdScenario, IEPDResultSynthesis resultSynthesis) : base(messenger, epdScenario, resultSynthesis)
        {
        }

        protected override void CreateVmLines()
        {
            ResultSynthesis.Lines.ForEach(x =>
            {
                EPDLineGraphSynthesisViewModel epdLineVm = new EPDLineGraphSynthesisViewModel(Messenger, x, EpdScenario);
                // Each line needs the scenario manager before it is used, because its chart flags
                // and CreateGraph read the current scenario through it.
                epdLineVm.SetProjectContext(_scenarioManager);
                Lines.Add(epdLineVm);
            });
        }
    }
}
