/*
 * Declares one synthesis sub-line, holding a head wall line, an anchor wall line, a Compute method
 * and a settable IsRetained flag.
 */
using ViewModels.Shared;
using Business.Durability.Interface;

namespace ViewModels.ViewModels.Durability.Synthesis.Data
{
    /// <summary>
    /// Sub line: one line by class study
    /// </summary>
    public interface ISynthesisSubLineViewModel : IHandleDataViewModel<IDurabilityScenario>
    {
        /// <summary>
        /// Both wall slots are settable, so each wall line can be assigned separately.
        /// </summary>
        ISynthesisHeadWallViewModel HeadWallLine { get; set; }
        ISynthesisAnchorWallViewModel AnchorWallLine { get; set; }
        void Compute(IDurabilityScenario scenario);
        bool IsRetained { get; set; }
    }
}
