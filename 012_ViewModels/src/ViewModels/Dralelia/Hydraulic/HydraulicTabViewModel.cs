using System.Linq;
using Business.Interfaces;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Common.Enums;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Shared;
using Unity;

namespace ViewModels.ViewModels.Dralelia.Hydraulic
{
    /// <summary>
    /// Hydraulic tab view model
    /// </summary>
    public class HydraulicTabViewModel : HandleConversionViewModel<IDraleliaScenario>, IHydraulicTabViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HydraulicTabViewModel"/> class.
        /// </summary>
        public HydraulicTabViewModel()
            : base(null, RegisterToken.None)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HydraulicTabViewModel"/> class.
        /// </summary>
        /// <param name="messenger">The messenger.</param>
        /// <param name="backHydraulicCondition">The back hydraulic condition.</param>
        /// <param name="frontHydraulicCondition">The front hydraulic condition.</param>
        [InjectionConstructor]
        public HydraulicTabViewModel(IMessenger messenger, IBackHydraulicConditionViewModel backHydraulicCondition, IFrontHydraulicConditionViewModel frontHydraulicCondition)
            : base(messenger)
        {
            // Tab and both side conditions share one undo root, so changes on back and front sit
            // in a single undo history.
            this.UndoRootValue = this;

            this.BackHydraulicCondition = backHydraulicCondition;
            // Set right after assignment; the injected children must not record changes before
            // their undo root exists.
            this.BackHydraulicCondition.UndoRootValue = this;

            this.FrontHydraulicCondition = frontHydraulicCondition;
            this.FrontHydraulicCondition.UndoRootValue = this;
        }

        #region IHydraulicTabViewModel Members

        /// <summary>
        /// Gets or sets the back hydraulic condition.
        /// </summary>
        /// <value>
        /// The back hydraulic condition.
        /// </value>
        public IBackHydraulicConditionViewModel BackHydraulicCondition { get; set; }

        /// <summary>
        /// Gets or sets the front hydraulic condition.
        /// </summary>
        /// <value>
        /// The front hydraulic condition.
        /// </value>
        public IFrontHydraulicConditionViewModel FrontHydraulicCondition { get; set; }

        /// <summary>
        /// Sets the project.
        /// </summary>
        /// <param name="project">The project.</param>
        public override void SetProjectContext(IScenarioManager<IDraleliaScenario> project)
        {
            base.SetProjectContext(project);
            // Base first, then both sides, so each child builds its validatable from the same
            // project context.
            this.BackHydraulicCondition.SetProjectContext(project);
            this.FrontHydraulicCondition.SetProjectContext(project);
        }

        /// <summary>
        /// Resets the values.
        /// </summary>
        public override void ResetValues()
        {
            // The base ResetValues is not called here; only the two sides are reset.
            this.BackHydraulicCondition.ResetValues();
            this.FrontHydraulicCondition.ResetValues();
        }

        /// <summary>
        /// Loads this instance.
        /// </summary>
        public override void SyncWithModel()
        {
            // Back is always synced before front; keep that order if one side's state depends on
            // the other.
            this.BackHydraulicCondition.SyncWithModel();
            this.FrontHydraulicCondition.SyncWithModel();
        }

        /// <summary>
        /// Updates from model.
        /// </summary>
        public override void Update()
        {
            this.BackHydraulicCondition.Update();
            this.FrontHydraulicCondition.Update();
        }

        #endregion
    }
}
