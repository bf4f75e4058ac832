/*
 * Summary row for one Dralelia scenario. It shows the scenario's description, project type,
 * calculation method and static or seismic mode, and owns two wall sub-lines: head wall and anchor
 * wall. Each sub-line gets the matching part of the result. SetProjectContext, SyncWithModel and
 * Update are passed on to both sub-lines, so they stay on the same project and refresh with the
 * row.
 */
using Business.Dralelia.Interface;
using Common.Enums;
using Common.Language;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Dralelia.ScenarioSynthesis
{
   public class DraleliaScenarioSynthesisLineViewModel : HandleConversionViewModel<IDraleliaScenario>, IDraleliaScenarioSynthesisLineViewModel
   {
      #region Fields

      private IDraleliaScenario _scenario;
      private IDraleliaResult _model;
      #endregion Fields

      #region Constructors

      public DraleliaScenarioSynthesisLineViewModel()
      {
         /* Constructor for Unity */
      }

      [InjectionConstructor]
      public DraleliaScenarioSynthesisLineViewModel(IMessenger messenger, IDraleliaScenario scenario, IDraleliaResult model)
         : base(messenger, RegisterToken.Dralelia)
      {
         _scenario = scenario;
         _model = model;
         // Because of the null-conditional, a missing result gives each sub-line a null synthesis
         // instead of failing here. The scenario is still read directly by the properties below,
         // so it must not be null.
         HeadWallLine = new HeadWallDraleliaScenarioSynthesisSubLineViewModel(Messenger, scenario, model?.HeadWallResultSynthesis);
         AnchorWallLine = new AnchorWallDraleliaScenarioSynthesisSubLineViewModel(Messenger, scenario, model?.AnchorWallResultSynthesis);
      }
      #endregion Constructors

      #region Properties

      public bool IsHeadWallPresent => _scenario.HasProjectHeadWall;
      public IHeadWallDraleliaScenarioSynthesisSubLineViewModel HeadWallLine { get; set; }
      public bool IsAnchorWallPresent => _scenario.HasProjectAnchorWall;
      public IAnchorWallDraleliaScenarioSynthesisSubLineViewModel AnchorWallLine { get; set; }
      public string Description => _scenario.Description;
      /// <summary>
      /// The enum member's name is used as the language key, so the shown text depends on a
      /// translation existing under that exact name.
      /// </summary>
      public string ProjectType => LanguageProvider.Get(_scenario.ProjectType.ToString());
      public string CalculationMethod => LanguageProvider.Get(_scenario.CalculationMethod.ToString());

      public string CalculationType => _scenario.SeismicCalculation ? LanguageProvider.Get("Seismic") : LanguageProvider.Get("Static");

      #endregion Properties

      #region Methods

      public override void SetProjectContext(Business.Shared.Interface.IScenarioManager<IDraleliaScenario> project)
      {
         base.SetProjectContext(project);
         AnchorWallLine.SetProjectContext(project);
         HeadWallLine.SetProjectContext(project);
      }
      public override void ResetValues()
      {
      }
      public override void SyncWithModel()
      {
         AnchorWallLine.SyncWithModel();
         HeadWallLine.SyncWithModel();
      }
      public override void Update()
      {
         RaisePropertyChanged(() => Description);
         RaisePropertyChanged(() => ProjectType);
         RaisePropertyChanged(() => CalculationMethod);
         RaisePropertyChanged(() => CalculationType);
         RaisePropertyChanged(() => IsHeadWallPresent);
         RaisePropertyChanged(() => IsAnchorWallPresent);
         // Each sub-line is first re-raised as a property and then told to refresh its own
         // bindings, so its values follow the scenario together with the row.
         RaisePropertyChanged(() => AnchorWallLine);
         AnchorWallLine.Update();
         RaisePropertyChanged(() => HeadWallLine);
         HeadWallLine.Update();
      }
      #endregion /Methods
   }
}
