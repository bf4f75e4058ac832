/*
 * Edits the natural ground level on one side of a wall. An abstract base holds the shared logic,
 * and two subclasses bind it to the wall's back-side or front-side soil. The base turns the
 * model's metre values (Z0, Z1, A, B, DeltaA) into Length, shows them in the current unit system,
 * and validates them through a NaturalGroundLevelValidatable. The subclasses supply the side, the
 * ground-level object, the error texts and the picture. Every setter writes straight into the
 * model and then sends OnDataChangedMessage, and Update re-raises all bound properties so they are
 * re-read and re-checked.
 */
using System;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Business.Shared;
using Business.Shared.Interface;
using Business.Shared.Validation;
using Common.Enums;
using Common.Extensions;
using GalaSoft.MvvmLight.Messaging;
using MonitoredUndo;
using Providers;
using UnitsNet;
using Unity;
using ViewModels.Messages;
using ViewModels.Shared;
using Common.Language;

namespace ViewModels.ViewModels.Dralelia.Soil
{
    /// <summary>
    /// Back-side binding. The soil and ground level are read through _wall.BackSideProperties each
    /// time they are needed, so a change of wall in the base class is picked up without rebuilding
    /// anything except the validator.
    /// </summary>
    public class BackNaturalGroundLevelViewModel : NaturalGroundLevelViewModel, IBackNaturalGroundLevelViewModel
    {
        #region Constructors

        //For Unity
        public BackNaturalGroundLevelViewModel()
        {

        }

        [InjectionConstructor]
        public BackNaturalGroundLevelViewModel(IMessenger messenger) : base(messenger)
        {

        }
        #endregion

        #region Properties
        
        public override string GroupName
        {
            get { return "BackNgl"; }
        }
        protected override bool IsFront
        {
            get { return false; }
        }
        protected override SideType _side
        {
            get { return SideType.BackSide; }
        }
        protected override INaturalGroundLevel _groundLevel
        {
            get { return _soil.GroundLevel; }
        }
        protected override ISoil _soil
        {
            get { return _wall.BackSideProperties.Soil; }
        }
        /// <summary>
        /// The bound named in the Z0 message depends on the ground-level type. An embankment uses
        /// this level's Z1, and any other type uses the wall's ZTopSheetPile. Depth mode picks the
        /// Depth message key and shows the bound with ToStrDepth.
        /// </summary>
        protected override string _z0Error
        {
            get
            {
                if (_groundLevel.Type != NGLType.Embankment)
                {
                    if (_scenarioManager.CurrentScenario.ElevationDefinition == ElevationDefinitionType.Elevation)
                    {
                        return string.Format(LanguageProvider.GetError("NGLZ0Error"), Length.FromMeters(_wall.Geometry.ZTopSheetPile).FromMetersOrFeet(CurrentSystemUnit, "N2", "F2"));
                    }
                    else
                    {
                        return string.Format(LanguageProvider.GetError("NGLZ0ErrorDepth"), Length.FromMeters(_wall.Geometry.ZTopSheetPile).FromMetersOrFeet(CurrentSystemUnit, "N2", "F2").ToStrDepth(ElevationDefinitionType.Depth));
                    }
                }
                else
                {
                    if (_scenarioManager.CurrentScenario.ElevationDefinition == ElevationDefinitionType.Elevation)
                    {
                        return string.Format(LanguageProvider.GetError("NGLZ0Error"), Length.FromMeters(_groundLevel.Z1).FromMetersOrFeet(CurrentSystemUnit, "N2", "F2"));
                    }
                    else
                    {
                        return string.Format(LanguageProvider.GetError("NGLZ0ErrorDepth"), Length.FromMeters(_groundLevel.Z1).FromMetersOrFeet(CurrentSystemUnit, "N2", "F2").ToStrDepth(ElevationDefinitionType.Depth));
                    }
                }
            }
        }
        /// <summary>
        /// The back side has no Z1-specific message, so null is handed to CheckFieldInError and
        /// SetPropertyNew for Z1.
        /// </summary>
        protected override string _z1Error
        {
            get
            {
                return null;
            }
        }
        
        /// <summary>
        /// Builds a WPF pack URI from the type. For example, Inclined gives
        /// ".../Icons/Soil_Back_side_Inclined.png". A type outside the three cases appends nothing
        /// before ".png".
        /// </summary>
        public override string GroundLevelImage
        {
            get
            {
                string imgPath = "pack://application:,,,/Resources;component/Icons/Soil_Back_side_";
                switch (_groundLevel.Type)
                {
                    case NGLType.Horizontal:
                        imgPath += "Horizontal";
                        break;
                    case NGLType.Inclined:
                        imgPath += "Inclined";
                        break;
                    case NGLType.Embankment:
                        imgPath += "Embankment";
                        break;
                }
                imgPath += ".png";
                return imgPath;
            }
        }
        #endregion           
    }

    /// <summary>
    /// Front-side binding. Its error texts use the back side's Z0, so the back side's level also
    /// appears in front-side messages.
    /// </summary>
    public class FrontNaturalGroundLevelViewModel : NaturalGroundLevelViewModel, IFrontNaturalGroundLevelViewModel
    {
        #region Constructors

        //For Unity
        public FrontNaturalGroundLevelViewModel()
        {

        }

        [InjectionConstructor]
        public FrontNaturalGroundLevelViewModel(IMessenger messenger) : base(messenger)
        {

        }
        #endregion

        #region Properties
        public override string GroupName
        {
            get { return "FrontNgl"; }
        }
        protected override bool IsFront
        {
            get { return true; }
        }
        protected override SideType _side
        {
            get { return SideType.FrontSide; }
        }
        protected override INaturalGroundLevel _groundLevel
        {
            get { return _wall.FrontSideProperties.Soil.GroundLevel; }
        }
        protected override ISoil _soil
        {
            get { return _wall.FrontSideProperties.Soil; }
        }

        /// <summary>
        /// Names the back side's Z0 as the bound for the front Z0. Depth mode switches both the
        /// message key and the value format.
        /// </summary>
        protected override string _z0Error
        {
            get
            {
                if (_scenarioManager.CurrentScenario.ElevationDefinition == ElevationDefinitionType.Elevation)
                {
                    return string.Format(LanguageProvider.GetError("NGLZ0Error"), Length.FromMeters(_wall.BackSideProperties.Soil.GroundLevel.Z0).FromMetersOrFeet(CurrentSystemUnit, "N2", "F2"));
                }
                else
                {
                    return string.Format(LanguageProvider.GetError("NGLZ0ErrorDepth"), Length.FromMeters(_wall.BackSideProperties.Soil.GroundLevel.Z0).FromMetersOrFeet(CurrentSystemUnit, "N2", "F2").ToStrDepth(ElevationDefinitionType.Depth));
                }
            }
        }
        /// <summary>
        /// Names this side's own Z0 in the message for Z1.
        /// </summary>
        protected override string _z1Error
        {
            get
            {
                if (_scenarioManager.CurrentScenario.ElevationDefinition == ElevationDefinitionType.Elevation)
                {
                    return string.Format(LanguageProvider.GetError("NGLZ1Error"), Length.FromMeters(_groundLevel.Z0).FromMetersOrFeet(CurrentSystemUnit, "N2", "F2"));
                }
                else
                {
                    return string.Format(LanguageProvider.GetError("NGLZ1ErrorDepth"), Length.FromMeters(_groundLevel.Z0).FromMetersOrFeet(CurrentSystemUnit, "N2", "F2").ToStrDepth(ElevationDefinitionType.Depth));
                }
            }
        }
        public override string GroundLevelImage
        {
            get
            {
                string imgPath = "pack://application:,,,/Resources;component/Icons/Soil_Front_side_";
                // The calculation method is part of the file name. For example, Eurocode7 with a
                // Berm gives ".../Soil_Front_side_Eurocode7_Berm.png".
                imgPath += _scenarioManager.CurrentScenario.CalculationMethod.ToString() + "_";

                switch (_groundLevel.Type)
                {
                    case NGLType.Horizontal:
                        imgPath += "Horizontal";
                        break;
                    case NGLType.Inclined:
                        imgPath += "Inclined";
                        break;
                    case NGLType.Berm:
                        imgPath += "Berm";
                        break;
                }
                imgPath += ".png";
                return imgPath;
            }
        }
        #endregion
    }

    /// <summary>
    /// Provides the side-independent properties. Each value property follows the same pattern: a
    /// private Length wrapper converts between the model's metres and Length, the public string
    /// getter validates and then formats with "N2"/"F2" for the current unit system, and the setter
    /// validates in metres. Both the abstract members and the validator depend on _wall and
    /// _scenarioManager, which SetProjectContext provides.
    /// </summary>
    public abstract class NaturalGroundLevelViewModel : HandleConversionViewModel<IDraleliaScenario>, INaturalGroundLevelViewModel
    {
        #region Fields

        /// <summary>
        /// Built in SetProjectContext and rebuilt in SyncWithModel, because it keeps the ground
        /// level, soil and wall that were current at that time.
        /// </summary>
        private NaturalGroundLevelValidatable _validatable;

        #endregion

        #region Constructors

        public NaturalGroundLevelViewModel() : base(null, RegisterToken.None)
        {
            
        }

        [InjectionConstructor]
        public NaturalGroundLevelViewModel(IMessenger messenger) : base(messenger, RegisterToken.Dralelia)
        {
           
        }
        
        #endregion

        #region Properties

        protected abstract INaturalGroundLevel _groundLevel { get; }
        protected abstract ISoil _soil { get; }

        public abstract string GroupName { get;}
        protected abstract bool IsFront { get;}
        protected abstract SideType _side { get; }

        /// <summary>
        /// The embankment option is shown only on the back side of the scenario's head wall. Berm
        /// is the front-side counterpart.
        /// </summary>
        public bool ShowEmbankment
        {
            get
            {
                return IsFront == false && _scenarioManager.CurrentScenario.HeadWall == _wall;
            }
        }

        public bool ShowBerm
        {
            get
            {
                return IsFront && _scenarioManager.CurrentScenario.HeadWall == _wall;
            }
        }
        public string NglTypeName
        {
            get
            {
                return LanguageProvider.Get(NglType.GetDescription());
            }
        }
        /// <summary>
        /// The setter does nothing when the type is unchanged. That way no undo entry is recorded
        /// and no change message is sent.
        /// </summary>
        public NGLType NglType
        {
            get
            {
                return _groundLevel.Type;
            }
            set
            {
                if (_groundLevel.Type != value)
                {
                    // The change is recorded with MonitoredUndo before the model is modified, so
                    // the entry carries both the old type and the new one.
                    MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "NglType", _groundLevel.Type, value, "NglType Changed");
                    _groundLevel.Type = value;
                    Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
                }
            }
        }

        /// <summary>
        /// Wraps the model's metre value as Length, so SetPropertyNew and the unit formatting can
        /// work in Length while the model stays in metres.
        /// </summary>
        private Length _z0
        {
            get
            {
                return Length.FromMeters(_groundLevel.Z0);
            }
            set
            {
                _groundLevel.Z0 = value.Meters;
            }
        }

        public abstract string GroundLevelImage { get; }

        protected abstract string _z0Error { get; }

        public string Z0
        {
            get
            {
                // The error text comes from the subclass and can depend on the other side or on
                // ZTopSheetPile. It is rebuilt on every read, so it follows later edits.
                CheckFieldInError("Z0", _validatable.CheckZ0(_groundLevel.Z0), DataValueType.Z, _z0Error);
                return (_z0).FromMetersOrFeet(CurrentSystemUnit,"N2","F2");
            }
            set
            {
                // A rejected entry keeps the level as it was; the validator receives the value in
                // metres whatever unit is shown.
                _z0 = SetPropertyNew(value, _z0, Z0, "Z0", DataValueType.Z, _z0,
                    x => _validatable.CheckZ0(x.Meters), _z0Error);
                // Sent after every set, even when the entry was rejected. Listeners then recompute
                // from whatever value the model now holds.
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public bool UseZ1
        {
            get
            {
                return _groundLevel.UseZ1;
            }
        }

        private Length _z1
        {
            get
            {
                return Length.FromMeters(_groundLevel.Z1);
            }
            set
            {
                _groundLevel.Z1 = value.Meters;
            }
        }
        protected abstract string _z1Error { get; }

        public string Z1
        {
            get
            {
                CheckFieldInError("Z1", _validatable.CheckZ1(_groundLevel.Z1), DataValueType.Z, _z1Error);
                return (_z1).FromMetersOrFeet(CurrentSystemUnit, "N2", "F2") ;
            }
            set
            {
                _z1 = SetPropertyNew(value, _z1, Z1, "Z1", DataValueType.Z, _z1,
                    x => _validatable.CheckZ1(x.Meters), _z1Error);
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Adds a second line only for a Combiwall project with an embankment. For example, with
        /// DistanceBetweenWalls at 12 m, the line reads "a &lt; " followed by 12 m in the current
        /// unit.
        /// </summary>
        private string _aError
        {
            get {
                string aError = LanguageProvider.GetError("NGLAError");
                if (_scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.Combiwall && _groundLevel.Type == NGLType.Embankment)
                {
                    aError += Environment.NewLine;
                    aError += "a < " + Length.FromMeters(_scenarioManager.CurrentScenario.DistanceBetweenWalls).FromMetersOrFeet(CurrentSystemUnit, "N2", "F2");
                }

                return aError;
                    }
        }

        public bool UseA
        {
            get
            {
                return _groundLevel.UseA;
            }
        }

        private Length _a
        {
            get
            {
                return Length.FromMeters(_groundLevel.A); ;
            }
            set
            {
                _groundLevel.A = value.Meters;
            }
        }
        
        public string A
        {
            get
            {
                CheckFieldInError("A", _validatable.CheckA(_groundLevel.A), DataValueType.NglA, _aError);
                return (_a).FromMetersOrFeet(CurrentSystemUnit,"N2", "F2");
            }
            set
            {
                _a = SetPropertyNew(value, _a, A, "A", DataValueType.NglA, _a,
                    x => _validatable.CheckA(x.Meters), _aError);
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Inserts the current A into the message, so the limit stated for B follows A. In the
        /// Combiwall embankment case it appends the same distance line as for A.
        /// </summary>
        private string BError
        {
            get
            {
                string bError = string.Format(LanguageProvider.GetError("NGLBError"), (_a).FromMetersOrFeet(CurrentSystemUnit, "N2", "F2"));
                if (_scenarioManager.CurrentScenario.ProjectType == DraleliaProjectType.Combiwall && _groundLevel.Type == NGLType.Embankment)
                {
                    bError += Environment.NewLine;
                    bError += "b < " + Length.FromMeters(_scenarioManager.CurrentScenario.DistanceBetweenWalls).FromMetersOrFeet(CurrentSystemUnit, "N2", "F2");
                }
                return bError;
            }
        }

        public bool UseB
        {
            get
            {
                return _groundLevel.UseB;
            }
        }

        private Length _b
        {
            get
            {
                return Length.FromMeters(_groundLevel.B);
            }
            set
            {
                _groundLevel.B = value.Meters;
            }
        }
       
        public string B
        {
            get
            {
                CheckFieldInError("B", _validatable.CheckB(_groundLevel.B), DataValueType.NglB, BError);
                return (_b).FromMetersOrFeet(CurrentSystemUnit,"N2", "F2");
            }
            set
            {
                _b = SetPropertyNew(value, _b, B, "B", DataValueType.NglB, _b,
                    x => _validatable.CheckB(x.Meters), BError);
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public bool UseBeta
        {

            get
            {
                return _groundLevel.UseBeta;
            }
        }

        /// <summary>
        /// In guide space the message states a symmetric range taken from the validator. For
        /// example, a GetBetaMax of 30 fills the placeholders with -30 and 30. Elsewhere the plain
        /// message is used.
        /// </summary>
        private string _betaError
        {
            get {
                if (_wall.SoilLayer == SoiLayerType.LayerInGuideSpace)
                {
                    return   string.Format(LanguageProvider.GetError("NGLBetaError"), (-_validatable.GetBetaMax()), _validatable.GetBetaMax());
                }
                return   LanguageProvider.GetError("NGLBetaError");
            }
        }

        public string Beta
        {
            get
            {
                CheckFieldInError("Beta", _validatable.CheckBeta(_groundLevel.Beta), DataValueType.NglBeta, _betaError);
                return _groundLevel.Beta.FromDouble("N2");

            }
            set
            {
                // Beta is stored as entered, with no unit conversion. Double.NaN is passed where
                // the length setters pass their current value.
                _groundLevel.Beta = SetPropertyNew(value, _groundLevel.Beta, Beta, "Beta", DataValueType.NglBeta, Double.NaN,
                    x => _validatable.CheckBeta(x), _betaError);
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }
        
        /// <summary>
        /// DeltaA is offered only on the front side and only when the scenario uses Eurocode7.
        /// </summary>
        public bool UseDeltaA
        {
            get
            {
                return _scenarioManager.CurrentScenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7 && _side == SideType.FrontSide;
            }
        }

        private Length _detlaA
        {
            get
            {
                return Length.FromMeters(_groundLevel.DeltaA);
            }
            set
            {
                _groundLevel.DeltaA = value.Meters;
            }
        }

        public string DeltaA
        {
            get
            {
                CheckFieldInError("DeltaA", _validatable.CheckDeltaA(_groundLevel.DeltaA), DataValueType.NglDeltaA, LanguageProvider.GetError("NGLDeltaAError"));
                return (_detlaA).FromMetersOrFeet(CurrentSystemUnit, "N2", "F2");
            }
            set
            {
                _detlaA = SetPropertyNew(value, _detlaA, DeltaA, "DeltaA", DataValueType.NglDeltaA, _detlaA,
                    x => _validatable.CheckDeltaA(x.Meters), Common.Language.LanguageProvider.GetError("NGLDeltaAError"));
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        #endregion
        #region IProjectVM
        public override void SetProjectContext(IScenarioManager<IDraleliaScenario> project)
        {
            // The base call has to come first, because the abstract members and the validator read
            // _wall and _scenarioManager.
            base.SetProjectContext(project);
            _validatable = new NaturalGroundLevelValidatable(_groundLevel, _scenarioManager.CurrentScenario, _wall, _soil, _side, _provider);
        }
        public override void ResetValues()
        {

        }
        /// <summary>
        /// Rebuilding the validator here lets it follow a model whose wall, soil or ground-level
        /// object has changed since the context was set.
        /// </summary>
        public override void SyncWithModel()
        {
            _validatable = new NaturalGroundLevelValidatable(_groundLevel, _scenarioManager.CurrentScenario, _wall, _soil, _side, _provider);
        }
        /// <summary>
        /// Raises the Use* flags and the image alongside the values, because a change of NglType or
        /// scenario can change all of them at once.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged("ElevationDefinition");
            RaisePropertyChanged("Z0");
            RaisePropertyChanged("UseZ1");
            RaisePropertyChanged("Z1");
            RaisePropertyChanged("UseA");
            RaisePropertyChanged("A");
            RaisePropertyChanged("UseB");
            RaisePropertyChanged("B");
            RaisePropertyChanged("UseBeta");
            RaisePropertyChanged("Beta");
            RaisePropertyChanged("UseDeltaA");
            RaisePropertyChanged("DeltaA");
            RaisePropertyChanged("ShowEmbankment");
            RaisePropertyChanged("ShowBerm");
            RaisePropertyChanged("NglType");
            RaisePropertyChanged("GroundLevelImage");
        }
        #endregion
    }
}
