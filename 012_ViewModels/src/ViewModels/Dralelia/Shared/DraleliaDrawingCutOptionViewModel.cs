/*
 * Binds a window of drawing options to the current scenario's DrawingOption object. Every
 * scenario-backed property reads or writes that object directly, so the view model keeps no copy
 * of any option and holds only the window reference as state. Boolean switches compare, record an
 * undo change through MonitoredUndo, write the model, then send OnDataChangedMessage so the
 * drawing is redone. The five numeric options are strings converted by SetPropertyNew before the
 * same message is sent. Update raises PropertyChanged so the view re-reads every scenario-backed
 * property after the scenario behind _scenarioManager changes. Edits apply as they are made, so
 * the validate command and Close only shut the window.
 */
using System;
using Common.Extensions;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Common.Language;
using ViewModels.Messages;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Input;
using ViewModels.Shared;
using System.Windows;
using Business.Dralelia.Interface;

namespace ViewModels.ViewModels.Dralelia.Shared
{
    /// <summary>
    /// Typed to IDraleliaScenario through HandleConversionViewModel, which supplies the
    /// _scenarioManager and Messenger members used throughout. No getter caches anything: each one
    /// walks _scenarioManager.CurrentScenario.DrawingOption on every read. A value therefore
    /// changes as soon as the scenario does, but bindings only learn of it when PropertyChanged is
    /// raised. That is why ResetValues and SyncWithModel are empty and Update carries the refresh.
    /// </summary>
    public class DraleliaDrawingCutOptionViewModel : HandleConversionViewModel<IDraleliaScenario>, IDraleliaDrawingCutOptionViewModel
    {
        #region ICommand

        /// <summary>
        /// Backing field for ValidateCommand. It stays null until that getter is first read, then
        /// holds the single instance the getter returns from then on.
        /// </summary>
        private ICommand _validateCommand;
        #endregion ICommand


        #region Ctor -------------------------------------------------------------



        // Do not remove, use for Xoceed Designer
        public DraleliaDrawingCutOptionViewModel() : base(null, default(Common.Enums.RegisterToken))
        {
            // Of the two constructors, only this parameterless one assigns UndoRootValue, and it
            // sets it to this instance. It also hands the base a null messenger and the default
            // RegisterToken rather than the Dralelia token.
            UndoRootValue = this;
        }

        /// <summary>
        /// Unity uses this constructor when it resolves the view model, because of the
        /// InjectionConstructor attribute. The injected IMessenger and RegisterToken.Dralelia are
        /// both passed to the base.
        /// </summary>
        [Unity.InjectionConstructor]
        public DraleliaDrawingCutOptionViewModel(IMessenger messenger) : base(messenger, Common.Enums.RegisterToken.Dralelia)
        {
        }

        /// <summary>
        /// Exposed as ICommand, so the view depends only on the interface and not on the MvvmLight
        /// RelayCommand type behind it.
        /// </summary>
        public ICommand ValidateCommand
        {
            get
            {
                // True only on the first read. Every later read returns the cached command, so a
                // binding that re-queries the property gets the same object each time.
                if (_validateCommand == null)
                {
                    // The command parameter is taken as a Window, and x?.Close() turns a null
                    // parameter into a no-op. Nothing is validated or committed here, because each
                    // setter has already written its value into the scenario. This path closes the
                    // window passed in, not the _window stored by Load.
                    _validateCommand = new RelayCommand<Window>(x =>{x?.Close();});
                }

                return _validateCommand;
            }
        }

        /// <summary>
        /// Constant true: there is no pending edit to confirm or discard, since every change
        /// already lives in the scenario model.
        /// </summary>
        public bool CanBeClosed => true;

        /// <summary>
        /// Looked up through LanguageProvider on every read, not stored. Raising PropertyChanged
        /// for Title, as OnChangeLanguage and Update do, is therefore enough to show it in the
        /// newly chosen language.
        /// </summary>
        public string Title => Common.Language.LanguageProvider.Get("DrawingCutOptions");

        /// <summary>
        /// Derived from MinWidth: 700.0 × 1.11 = 777, so the starting width is 11 % above the
        /// minimum. Editing MinWidth moves this value with it.
        /// </summary>
        public double Width => MinWidth * 1.11;

        /// <summary>
        /// Fixed lower bound. Width is computed from it, so the two cannot drift apart.
        /// </summary>
        public double MinWidth => 700.0;

        /// <summary>
        /// Derived from MinHeight: 630.0 × 1.19 = 749.7, giving a starting height 19 % above the
        /// minimum.
        /// </summary>
        public double Height => MinHeight * 1.19;

        /// <summary>
        /// Fixed lower bound that Height is scaled from. Changing it also changes Height.
        /// </summary>
        public double MinHeight => 630.0;

        /// <summary>
        /// Plain auto-property with no PropertyChanged call, so a binding will not notice a change
        /// made to it in code. Update does not raise it either.
        /// </summary>
        public bool IsOpened { get; set; }

        /// <summary>
        /// Shares the sequence of the boolean switches below: equality check, undo record, model
        /// write, refresh message. No field backs it, so its value is whatever the current scenario
        /// holds at the moment of the read.
        /// </summary>
        public bool IsOrthonormal
        {
            // Reading through CurrentScenario on each call means that switching scenarios changes
            // this result without any notification. Update is what announces that change to the
            // view.
            get { return _scenarioManager.CurrentScenario.DrawingOption.IsOrthonormal; }
            set
            {
                // An equal value returns before anything is recorded or sent. A binding writing
                // back the state it just read therefore adds no empty undo entry and triggers no
                // redraw.
                if (_scenarioManager.CurrentScenario.DrawingOption.IsOrthonormal == value)
                    return;
                // Runs before the model write, so the old-value argument still reads the pre-edit
                // state from the model. nameof keeps the recorded name tied to this property
                // across renames. The description string is a plain literal and will not follow a
                // rename.
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(IsOrthonormal),
                    _scenarioManager.CurrentScenario.DrawingOption.IsOrthonormal,
                    value,
                    @"IsOrthonormal Changed");
                // The model write is the only state change in this setter. Because nothing is
                // cached, the getter reflects the new value immediately.
                _scenarioManager.CurrentScenario.DrawingOption.IsOrthonormal = value;
                // The refresh message goes only to IDraleliaViewModel recipients, which redraw the
                // cross-section. It is sent after the model is written so the redraw sees the new
                // value.
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Surfaces a double in the model as text. The getter formats it with the .NET "N2" numeric
        /// pattern, so under an English culture 1.5 shows as "1.50" and 1234.5 as "1,234.50". The
        /// display rounding never alters the stored number.
        /// </summary>
        public string FontEnlargement
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.FontEnlargement.FromDouble("N2", ""); }
            set
            {
                // All arguments are evaluated before the assignment: the typed text, the stored
                // double, the currently shown string (read back through this getter), the name,
                // the DataValueType key, NaN, a predicate that is false only for NaN, and the
                // localized FontEnlargementError text. Whatever SetPropertyNew returns is written
                // into the model.
                _scenarioManager.CurrentScenario.DrawingOption.FontEnlargement = this.SetPropertyNew<double>(value,
                    _scenarioManager.CurrentScenario.DrawingOption.FontEnlargement, FontEnlargement, nameof(FontEnlargement), Common.Enums.DataValueType.FontEnlargement,
                    Double.NaN,
                    x => !Double.IsNaN(x),
                    LanguageProvider.GetError("FontEnlargementError"));

                // Unlike the boolean switches, this setter has no equality check, so every write
                // sends the refresh message, even one that leaves the number unchanged.
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }
        /// <summary>
        /// Same text-to-double flow as FontEnlargement, using the LoadsWallRatio field, its own
        /// DataValueType and the LoadsWallRatioError key. With N2, a stored 0.333 is displayed as
        /// "0.33" while the model keeps the full 0.333.
        /// </summary>
        public string LoadsWallRatio
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.LoadsWallRatio.FromDouble("N2", ""); }
            set
            {
                // The NaN argument and the !IsNaN predicate are identical across all five numeric
                // options. Only the model field, the name, the DataValueType and the error key
                // differ from one to the next.
                _scenarioManager.CurrentScenario.DrawingOption.LoadsWallRatio = this.SetPropertyNew<double>(value,
                    _scenarioManager.CurrentScenario.DrawingOption.LoadsWallRatio, LoadsWallRatio, nameof(LoadsWallRatio), Common.Enums.DataValueType.LoadsWallRatio,
                    Double.NaN,
                    x => !Double.IsNaN(x),
                    LanguageProvider.GetError("LoadsWallRatioError"));

                // Sent after the assignment, so recipients that redraw on this message read the
                // value SetPropertyNew produced, not the previous one.
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }
        /// <summary>
        /// Third of the ratio options, following the same flow. It writes
        /// DrawingOption.LoadsSoilRatio and passes LoadsSoilRatioError as the message argument.
        /// </summary>
        public string LoadsSoilRatio
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.LoadsSoilRatio.FromDouble("N2", ""); }
            set
            {
                // The current display string is obtained by calling this property's own getter
                // inside the argument list. The getter is therefore evaluated before the model is
                // assigned.
                _scenarioManager.CurrentScenario.DrawingOption.LoadsSoilRatio = this.SetPropertyNew<double>(value,
                    _scenarioManager.CurrentScenario.DrawingOption.LoadsSoilRatio, LoadsSoilRatio, nameof(LoadsSoilRatio), Common.Enums.DataValueType.LoadsSoilRatio,
                    Double.NaN,
                    x => !Double.IsNaN(x),
                    LanguageProvider.GetError("LoadsSoilRatioError"));

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Last ratio option, with the same structure, writing DrawingOption.LoadsHydraulicRatio.
        /// When adding a similar option, copy this block and change all four identifiers together:
        /// field, name, DataValueType and error key.
        /// </summary>
        public string LoadsHydraulicRatio
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.LoadsHydraulicRatio.FromDouble("N2", ""); }
            set
            {
                // The stored value is replaced by the return of SetPropertyNew, so the model field
                // never receives the raw text from the view.
                _scenarioManager.CurrentScenario.DrawingOption.LoadsHydraulicRatio = this.SetPropertyNew<double>(value,
                    _scenarioManager.CurrentScenario.DrawingOption.LoadsHydraulicRatio, LoadsHydraulicRatio, nameof(LoadsHydraulicRatio), Common.Enums.DataValueType.LoadsHydraulicRatio,
                    Double.NaN,
                    x => !Double.IsNaN(x),
                    LanguageProvider.GetError("LoadsHydraulicRatioError"));

                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Numeric spacing option with the same text-to-double flow. The getter's N2 formatting
        /// means, for example, that 2 reads back as "2.00".
        /// </summary>
        public string ArrowGap
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.ArrowGap.FromDouble("N2", ""); }
            set
            {
                // Any new numeric option also needs a RaisePropertyChanged line in Update. Without
                // it, the text box keeps showing the previous scenario's value after a scenario
                // change.
                _scenarioManager.CurrentScenario.DrawingOption.ArrowGap = this.SetPropertyNew<double>(value,
                    _scenarioManager.CurrentScenario.DrawingOption.ArrowGap, ArrowGap, nameof(ArrowGap), Common.Enums.DataValueType.ArrowGap,
                    Double.NaN,
                    x => !Double.IsNaN(x),
                    LanguageProvider.GetError("ArrowGapError"));

                // The refresh is typed to IDraleliaViewModel recipients, as in every setter, so
                // other recipients registered on the same messenger do not receive it.
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Head switch of the sheet-pile group. It and the four switches that follow each map one
        /// to one onto a DrawingOption field of the same name. Every setter writes only its own
        /// field.
        /// </summary>
        public bool DrawSheetPile
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawSheetPile; }
            set
            {
                // The comparison reads the model before anything is recorded. This keeps the old
                // value passed to OnChanging equal to what the model held before the edit.
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawSheetPile == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawSheetPile),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawSheetPile,
                    value,
                    @"DrawSheetPile Changed");
                // Writing after OnChanging keeps the undo record ordered before the state it
                // describes.
                _scenarioManager.CurrentScenario.DrawingOption.DrawSheetPile = value;
                // Sent for both true and false, so turning a switch off also makes the drawing
                // drop the element.
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Has its own field and is independent of DrawSheetPile. This setter neither reads nor
        /// changes the head switch.
        /// </summary>
        public bool DrawSheetPileName
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawSheetPileName; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawSheetPileName == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawSheetPileName),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawSheetPileName,
                    value,
                    @"DrawSheetPileName Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawSheetPileName = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// The top and bottom level switches use separate fields, so each can be toggled alone.
        /// Both follow the guard, record, write, send order.
        /// </summary>
        public bool DrawSheetPileZTop
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawSheetPileZTop; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawSheetPileZTop == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawSheetPileZTop),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawSheetPileZTop,
                    value,
                    @"DrawSheetPileZTop Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawSheetPileZTop = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public bool DrawSheetPileZBottom
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawSheetPileZBottom; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawSheetPileZBottom == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawSheetPileZBottom),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawSheetPileZBottom,
                    value,
                    @"DrawSheetPileZBottom Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawSheetPileZBottom = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Closes the sheet-pile group and follows the same four-step pattern as the switches above
        /// it.
        /// </summary>
        public bool DrawSheetPileLambda
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawSheetPileLambda; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawSheetPileLambda == value)
                    return;
                // The description argument is a hand-written literal. Renaming the property means
                // editing this text by hand, unlike the nameof argument beside it.
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawSheetPileLambda),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawSheetPileLambda,
                    value,
                    @"DrawSheetPileLambda Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawSheetPileLambda = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Head of the anchor group. DrawAnchor and the six switches after it each read and write
        /// only their same-named DrawingOption field.
        /// </summary>
        public bool DrawAnchor
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawAnchor; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawAnchor == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawAnchor),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawAnchor,
                    value,
                    @"DrawAnchor Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawAnchor = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// One of the two level switches in the anchor group. Its pair, DrawAnchorZAnchorWall,
        /// follows immediately after, each with its own field and its own undo record.
        /// </summary>
        public bool DrawAnchorZHeadWall
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawAnchorZHeadWall; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawAnchorZHeadWall == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawAnchorZHeadWall),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawAnchorZHeadWall,
                    value,
                    @"DrawAnchorZHeadWall Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawAnchorZHeadWall = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public bool DrawAnchorZAnchorWall
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawAnchorZAnchorWall; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawAnchorZAnchorWall == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawAnchorZAnchorWall),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawAnchorZAnchorWall,
                    value,
                    @"DrawAnchorZAnchorWall Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawAnchorZAnchorWall = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Follows the shared pattern. An unchanged value exits before the undo record, so repeated
        /// writes of the same state add nothing to the undo history.
        /// </summary>
        public bool DrawAnchorAlpha
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawAnchorAlpha; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawAnchorAlpha == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawAnchorAlpha),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawAnchorAlpha,
                    value,
                    @"DrawAnchorAlpha Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawAnchorAlpha = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// The two length switches, LFree here and LEmbedded next, are stored in separate fields
        /// and can be shown independently.
        /// </summary>
        public bool DrawAnchorLFree
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawAnchorLFree; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawAnchorLFree == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawAnchorLFree),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawAnchorLFree,
                    value,
                    @"DrawAnchorLFree Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawAnchorLFree = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public bool DrawAnchorLEmbedded
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawAnchorLEmbedded; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawAnchorLEmbedded == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawAnchorLEmbedded),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawAnchorLEmbedded,
                    value,
                    @"DrawAnchorLEmbedded Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawAnchorLEmbedded = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Last of the anchor group. Update raises it together with the six switches above it.
        /// </summary>
        public bool DrawAnchorFed
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawAnchorFed; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawAnchorFed == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawAnchorFed),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawAnchorFed,
                    value,
                    @"DrawAnchorFed Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawAnchorFed = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Head of the NGL group. It and the six switches after it map onto DrawingOption fields
        /// with identical names, each toggled without touching the others.
        /// </summary>
        public bool DrawNGL
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawNGL; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawNGL == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawNGL),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawNGL,
                    value,
                    @"DrawNGL Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawNGL = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Z0 and Z1 are separate fields with separate undo entries, so undoing one leaves the
        /// other as it is.
        /// </summary>
        public bool DrawNGLZ0
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawNGLZ0; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawNGLZ0 == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawNGLZ0),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawNGLZ0,
                    value,
                    @"DrawNGLZ0 Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawNGLZ0 = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public bool DrawNGLZ1
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawNGLZ1; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawNGLZ1 == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawNGLZ1),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawNGLZ1,
                    value,
                    @"DrawNGLZ1 Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawNGLZ1 = value;
                // Same refresh as elsewhere, sent only after DrawNGLZ1 has been written into the
                // model.
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());

            }
        }

        /// <summary>
        /// Follows the guard, record, write, send order shared by every boolean option in this
        /// class.
        /// </summary>
        public bool DrawNGLBeta
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawNGLBeta; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawNGLBeta == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawNGLBeta),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawNGLBeta,
                    value,
                    @"DrawNGLBeta Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawNGLBeta = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public bool DrawNGLA
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawNGLA; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawNGLA == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawNGLA),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawNGLA,
                    value,
                    @"DrawNGLA Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawNGLA = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public bool DrawNGLB
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawNGLB; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawNGLB == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawNGLB),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawNGLB,
                    value,
                    @"DrawNGLB Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawNGLB = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Last NGL switch. Update raises it right after DrawNGLB in the same group.
        /// </summary>
        public bool DrawNGLDeltaA
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawNGLDeltaA; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawNGLDeltaA == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawNGLDeltaA),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawNGLDeltaA,
                    value,
                    @"DrawNGLDeltaA Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawNGLDeltaA = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Head of the soil group. It and the six switches after it each map to a same-named
        /// DrawingOption field, with no setter writing more than its own field.
        /// </summary>
        public bool DrawSoil
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawSoil; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawSoil == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawSoil),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawSoil,
                    value,
                    @"DrawSoil Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawSoil = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public bool DrawSoilName
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawSoilName; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawSoilName == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawSoilName),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawSoilName,
                    value,
                    @"DrawSoilName Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawSoilName = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// The soil level switch, following the same four steps as its neighbours.
        /// </summary>
        public bool DrawSoilZ
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawSoilZ; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawSoilZ == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawSoilZ),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawSoilZ,
                    value,
                    @"DrawSoilZ Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawSoilZ = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public bool DrawSoilC
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawSoilC; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawSoilC == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawSoilC),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawSoilC,
                    value,
                    @"DrawSoilC Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawSoilC = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public bool DrawSoilPhi
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawSoilPhi; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawSoilPhi == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawSoilPhi),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawSoilPhi,
                    value,
                    @"DrawSoilPhi Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawSoilPhi = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// DrawSoilGamma and DrawSoilGammaPrime are distinct fields, each recorded under its own
        /// property name in the undo history.
        /// </summary>
        public bool DrawSoilGamma
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawSoilGamma; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawSoilGamma == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawSoilGamma),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawSoilGamma,
                    value,
                    @"DrawSoilGamma Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawSoilGamma = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public bool DrawSoilGammaPrime
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawSoilGammaPrime; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawSoilGammaPrime == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawSoilGammaPrime),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawSoilGammaPrime,
                    value,
                    @"DrawSoilGammaPrime Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawSoilGammaPrime = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Head of the hydraulic group. It and the three switches after it write same-named
        /// DrawingOption fields.
        /// </summary>
        public bool DrawHydraulicConditions
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawHydraulicConditions; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawHydraulicConditions == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawHydraulicConditions),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawHydraulicConditions,
                    value,
                    @"DrawHydraulicConditions Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawHydraulicConditions = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public bool DrawHydraulicConditionsZw
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawHydraulicConditionsZw; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawHydraulicConditionsZw == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawHydraulicConditionsZw),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawHydraulicConditionsZw,
                    value,
                    @"DrawHydraulicConditionsZw Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawHydraulicConditionsZw = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// The two pressure switches, PressureZ and PressureU, have separate fields and are toggled
        /// independently.
        /// </summary>
        public bool DrawHydraulicConditionsPressureZ
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawHydraulicConditionsPressureZ; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawHydraulicConditionsPressureZ == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawHydraulicConditionsPressureZ),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawHydraulicConditionsPressureZ,
                    value,
                    @"DrawHydraulicConditionsPressureZ Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawHydraulicConditionsPressureZ = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public bool DrawHydraulicConditionsPressureU
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawHydraulicConditionsPressureU; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawHydraulicConditionsPressureU == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawHydraulicConditionsPressureU),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawHydraulicConditionsPressureU,
                    value,
                    @"DrawHydraulicConditionsPressureU Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawHydraulicConditionsPressureU = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Head of the Caquot load group, followed by its Z and Q switches. Each writes only the
        /// matching DrawingOption field.
        /// </summary>
        public bool DrawCaquotLoads
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawCaquotLoads; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawCaquotLoads == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawCaquotLoads),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawCaquotLoads,
                    value,
                    @"DrawCaquotLoads Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawCaquotLoads = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public bool DrawCaquotLoadsZ
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawCaquotLoadsZ; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawCaquotLoadsZ == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawCaquotLoadsZ),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawCaquotLoadsZ,
                    value,
                    @"DrawCaquotLoadsZ Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawCaquotLoadsZ = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Last Caquot switch. Its change reaches the drawing through the same IDraleliaViewModel
        /// refresh as the others.
        /// </summary>
        public bool DrawCaquotLoadsQ
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawCaquotLoadsQ; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawCaquotLoadsQ == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawCaquotLoadsQ),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawCaquotLoadsQ,
                    value,
                    @"DrawCaquotLoadsQ Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawCaquotLoadsQ = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }


        /// <summary>
        /// Head of the Boussinesq load group. It and the four switches after it map one to one onto
        /// same-named DrawingOption fields.
        /// </summary>
        public bool DrawBoussinesqLoads
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawBoussinesqLoads; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawBoussinesqLoads == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawBoussinesqLoads),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawBoussinesqLoads,
                    value,
                    @"DrawBoussinesqLoads Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawBoussinesqLoads = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public bool DrawBoussinesqLoadsZ
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawBoussinesqLoadsZ; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawBoussinesqLoadsZ == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawBoussinesqLoadsZ),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawBoussinesqLoadsZ,
                    value,
                    @"DrawBoussinesqLoadsZ Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawBoussinesqLoadsZ = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public bool DrawBoussinesqLoadsA
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawBoussinesqLoadsA; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawBoussinesqLoadsA == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawBoussinesqLoadsA),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawBoussinesqLoadsA,
                    value,
                    @"DrawBoussinesqLoadsA Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawBoussinesqLoadsA = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Follows the shared pattern: an equal value exits early, otherwise the change is
        /// recorded, written, then announced.
        /// </summary>
        public bool DrawBoussinesqLoadsL
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawBoussinesqLoadsL; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawBoussinesqLoadsL == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawBoussinesqLoadsL),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawBoussinesqLoadsL,
                    value,
                    @"DrawBoussinesqLoadsL Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawBoussinesqLoadsL = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public bool DrawBoussinesqLoadsQ
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawBoussinesqLoadsQ; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawBoussinesqLoadsQ == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawBoussinesqLoadsQ),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawBoussinesqLoadsQ,
                    value,
                    @"DrawBoussinesqLoadsQ Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawBoussinesqLoadsQ = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Head of the linear load group. It and the three switches after it map onto same-named
        /// DrawingOption fields.
        /// </summary>
        public bool DrawLinearLoads
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawLinearLoads; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawLinearLoads == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawLinearLoads),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawLinearLoads,
                    value,
                    @"DrawLinearLoads Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawLinearLoads = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public bool DrawLinearLoadsZ
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawLinearLoadsZ; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawLinearLoadsZ == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawLinearLoadsZ),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawLinearLoadsZ,
                    value,
                    @"DrawLinearLoadsZ Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawLinearLoadsZ = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public bool DrawLinearLoadsF
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawLinearLoadsF; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawLinearLoadsF == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawLinearLoadsF),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawLinearLoadsF,
                    value,
                    @"DrawLinearLoadsF Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawLinearLoadsF = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Last linear-load switch. Update raises it together with the other three members of the
        /// group.
        /// </summary>
        public bool DrawLinearLoadsAlpha
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawLinearLoadsAlpha; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawLinearLoadsAlpha == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawLinearLoadsAlpha),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawLinearLoadsAlpha,
                    value,
                    @"DrawLinearLoadsAlpha Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawLinearLoadsAlpha = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }


        /// <summary>
        /// Head of the distributed load group. The Z1/Q1 and Z2/Q2 switches that follow are four
        /// separate fields, then Alpha. Each pair member toggles on its own.
        /// </summary>
        public bool DrawDistributedLoads
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawDistributedLoads; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawDistributedLoads == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawDistributedLoads),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawDistributedLoads,
                    value,
                    @"DrawDistributedLoads Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawDistributedLoads = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public bool DrawDistributedLoadsZ1
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawDistributedLoadsZ1; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawDistributedLoadsZ1 == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawDistributedLoadsZ1),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawDistributedLoadsZ1,
                    value,
                    @"DrawDistributedLoadsZ1 Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawDistributedLoadsZ1 = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public bool DrawDistributedLoadsQ1
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawDistributedLoadsQ1; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawDistributedLoadsQ1 == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawDistributedLoadsQ1),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawDistributedLoadsQ1,
                    value,
                    @"DrawDistributedLoadsQ1 Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawDistributedLoadsQ1 = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// The second pair, Z2 here and Q2 next, mirrors the first, with its own fields and its own
        /// undo entries.
        /// </summary>
        public bool DrawDistributedLoadsZ2
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawDistributedLoadsZ2; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawDistributedLoadsZ2 == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawDistributedLoadsZ2),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawDistributedLoadsZ2,
                    value,
                    @"DrawDistributedLoadsZ2 Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawDistributedLoadsZ2 = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public bool DrawDistributedLoadsQ2
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawDistributedLoadsQ2; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawDistributedLoadsQ2 == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawDistributedLoadsQ2),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawDistributedLoadsQ2,
                    value,
                    @"DrawDistributedLoadsQ2 Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawDistributedLoadsQ2 = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Last distributed-load switch, following the same four steps as its neighbours.
        /// </summary>
        public bool DrawDistributedLoadsAlpha
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawDistributedLoadsAlpha; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawDistributedLoadsAlpha == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawDistributedLoadsAlpha),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawDistributedLoadsAlpha,
                    value,
                    @"DrawDistributedLoadsAlpha Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawDistributedLoadsAlpha = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Head of the wave load group. The model fields of the switches after it carry a
        /// DrawWaveLoads prefix that the view-model names drop.
        /// </summary>
        public bool DrawWaveLoads
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawWaveLoads; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawWaveLoads == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawWaveLoads),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawWaveLoads,
                    value,
                    @"DrawWaveLoads Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawWaveLoads = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// The view-model name differs from the model field DrawWaveLoadsFrontNullPressureLevel.
        /// The undo record and Update both use DrawFrontNullPressureLevel, the view-model name.
        /// </summary>
        public bool DrawFrontNullPressureLevel
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawWaveLoadsFrontNullPressureLevel; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawWaveLoadsFrontNullPressureLevel == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawFrontNullPressureLevel),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawWaveLoadsFrontNullPressureLevel,
                    value,
                    @"DrawFrontNullPressureLevel Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawWaveLoadsFrontNullPressureLevel = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Backed by DrawWaveLoadsP1. The pattern repeats for P2 and P3, each with a Level switch,
        /// giving six fields that map one to one.
        /// </summary>
        public bool DrawP1
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawWaveLoadsP1; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawWaveLoadsP1 == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawP1),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawWaveLoadsP1,
                    value,
                    @"DrawP1 Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawWaveLoadsP1 = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Backed by DrawWaveLoadsP1Level. It is independent of DrawP1, so a level can be shown
        /// without its pressure value and the other way round.
        /// </summary>
        public bool DrawP1Level
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawWaveLoadsP1Level; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawWaveLoadsP1Level == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawP1Level),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawWaveLoadsP1Level,
                    value,
                    @"DrawP1Level Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawWaveLoadsP1Level = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public bool DrawP2
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawWaveLoadsP2; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawWaveLoadsP2 == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawP2),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawWaveLoadsP2,
                    value,
                    @"DrawP2 Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawWaveLoadsP2 = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public bool DrawP2Level
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawWaveLoadsP2Level; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawWaveLoadsP2Level == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawP2Level),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawWaveLoadsP2Level,
                    value,
                    @"DrawP2Level Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawWaveLoadsP2Level = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Backed by DrawWaveLoadsP3. As in the rest of the wave group, nameof takes the view-model
        /// name, not the model member's name.
        /// </summary>
        public bool DrawP3
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawWaveLoadsP3; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawWaveLoadsP3 == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawP3),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawWaveLoadsP3,
                    value,
                    @"DrawP3 Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawWaveLoadsP3 = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        public bool DrawP3Level
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawWaveLoadsP3Level; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawWaveLoadsP3Level == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawP3Level),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawWaveLoadsP3Level,
                    value,
                    @"DrawP3Level Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawWaveLoadsP3Level = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Head of the seismic group. Its name and the names of the three switches after it match
        /// their DrawingOption fields exactly. A rename must touch the model member, this property
        /// and its line in Update.
        /// </summary>
        public bool DrawSeimsmicConditions
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawSeimsmicConditions; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawSeimsmicConditions == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawSeimsmicConditions),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawSeimsmicConditions,
                    value,
                    @"DrawSeimsmicConditions Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawSeimsmicConditions = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        /// <summary>
        /// Kh and Kv, here and next, are separate fields with separate undo records.
        /// </summary>
        public bool DrawSeimsmicConditionsKh
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawSeimsmicConditionsKh; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawSeimsmicConditionsKh == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawSeimsmicConditionsKh),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawSeimsmicConditionsKh,
                    value,
                    @"DrawSeimsmicConditionsKh Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawSeimsmicConditionsKh = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }
        public bool DrawSeimsmicConditionsKv
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawSeimsmicConditionsKv; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawSeimsmicConditionsKv == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawSeimsmicConditionsKv),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawSeimsmicConditionsKv,
                    value,
                    @"DrawSeimsmicConditionsKv Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawSeimsmicConditionsKv = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }
        /// <summary>
        /// Last switch in the class. Update raises it at the very end of its list.
        /// </summary>
        public bool DrawSeimsmicConditionsMethod
        {
            get { return _scenarioManager.CurrentScenario.DrawingOption.DrawSeimsmicConditionsMethod; }
            set
            {
                if (_scenarioManager.CurrentScenario.DrawingOption.DrawSeimsmicConditionsMethod == value)
                    return;
                MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, nameof(DrawSeimsmicConditionsMethod),
                    _scenarioManager.CurrentScenario.DrawingOption.DrawSeimsmicConditionsMethod,
                    value,
                    @"DrawSeimsmicConditionsMethod Changed");
                _scenarioManager.CurrentScenario.DrawingOption.DrawSeimsmicConditionsMethod = value;
                Messenger.Send<OnDataChangedMessage, IDraleliaViewModel>(new OnDataChangedMessage());
            }
        }

        #endregion Public Member


        #region IMember Implementation
        #region IViewModel -------------------------------------------------------

        /// <summary>
        /// Closes the window stored by Load. Before Load has run, _window is null and the call does
        /// nothing.
        /// </summary>
        public void Close()
        {
            _window?.Close();
        }

        #endregion IViewModel
        #region IHandleWindow ----------------------------------------------------
        /// <summary>
        /// Holds the window handed to Load and is read only by Close. The validate command closes
        /// its own parameter instead, so the two closing paths do not depend on each other.
        /// </summary>
        private Window _window;
        /// <summary>
        /// Keeps the reference for a later Close. A second call replaces the earlier window.
        /// </summary>
        public void Load( Window window) { _window = window; }
        #endregion IHandleWindow

        #region IChangeLanguage --------------------------------------------------

        /// <summary>
        /// Only Title reads localized text on every get. The numeric setters fetch their error text
        /// each time they run, so nothing else needs raising on a language change.
        /// </summary>
        public void OnChangeLanguage(OnChangeLanguageMessage message)
        {
            RaisePropertyChanged(nameof(Title));
        }

        #endregion IChangeLanguage

        /// <summary>
        /// Empty because the view model holds no copy of any option. Everything it shows lives in
        /// the scenario, so there is nothing local to restore.
        /// </summary>
        public override void ResetValues()
        {
        }

        /// <summary>
        /// Empty for the same reason. Getters and setters go straight to
        /// CurrentScenario.DrawingOption, so only the view can fall out of step, and Update handles
        /// that.
        /// </summary>
        public override void SyncWithModel()
        {
        }

        /// <summary>
        /// Raises PropertyChanged for Title and for every scenario-backed property, so each binding
        /// re-reads from whatever scenario is current. Width, the minimum sizes, CanBeClosed,
        /// IsOpened and ValidateCommand are not raised; none of them reads the scenario.
        /// </summary>
        public override void Update()
        {
            RaisePropertyChanged(nameof(Title));
            RaisePropertyChanged(nameof(IsOrthonormal));
            // The numeric options re-read through their getters, which format again with N2. The
            // text boxes therefore show the stored number, not earlier keyboard input.
            RaisePropertyChanged(nameof(FontEnlargement));
            RaisePropertyChanged(nameof(LoadsWallRatio));
            RaisePropertyChanged(nameof(LoadsSoilRatio));
            RaisePropertyChanged(nameof(LoadsHydraulicRatio));
            RaisePropertyChanged(nameof(ArrowGap));

            // The groups here follow the order of the property declarations above. Adding a switch
            // to a group means adding its line in the matching block.
            RaisePropertyChanged(nameof(DrawSheetPile));
            RaisePropertyChanged(nameof(DrawSheetPileName));
            RaisePropertyChanged(nameof(DrawSheetPileZTop));
            RaisePropertyChanged(nameof(DrawSheetPileZBottom));
            RaisePropertyChanged(nameof(DrawSheetPileLambda));

            RaisePropertyChanged(nameof(DrawAnchor));
            RaisePropertyChanged(nameof(DrawAnchorZHeadWall));
            RaisePropertyChanged(nameof(DrawAnchorZAnchorWall));
            RaisePropertyChanged(nameof(DrawAnchorAlpha));
            RaisePropertyChanged(nameof(DrawAnchorLFree));
            RaisePropertyChanged(nameof(DrawAnchorLEmbedded));
            RaisePropertyChanged(nameof(DrawAnchorFed));

            RaisePropertyChanged(nameof(DrawNGL));
            RaisePropertyChanged(nameof(DrawNGLZ0));
            RaisePropertyChanged(nameof(DrawNGLZ1));
            RaisePropertyChanged(nameof(DrawNGLBeta));
            RaisePropertyChanged(nameof(DrawNGLA));
            RaisePropertyChanged(nameof(DrawNGLB));
            RaisePropertyChanged(nameof(DrawNGLDeltaA));

            RaisePropertyChanged(nameof(DrawSoil));
            RaisePropertyChanged(nameof(DrawSoilName));
            RaisePropertyChanged(nameof(DrawSoilZ));
            RaisePropertyChanged(nameof(DrawSoilC));
            RaisePropertyChanged(nameof(DrawSoilPhi));
            RaisePropertyChanged(nameof(DrawSoilGamma));
            RaisePropertyChanged(nameof(DrawSoilGammaPrime));

            RaisePropertyChanged(nameof(DrawHydraulicConditions));
            RaisePropertyChanged(nameof(DrawHydraulicConditionsZw));
            RaisePropertyChanged(nameof(DrawHydraulicConditionsPressureZ));
            RaisePropertyChanged(nameof(DrawHydraulicConditionsPressureU));

            RaisePropertyChanged(nameof(DrawCaquotLoads));
            RaisePropertyChanged(nameof(DrawCaquotLoadsZ));
            RaisePropertyChanged(nameof(DrawCaquotLoadsQ));

            RaisePropertyChanged(nameof(DrawBoussinesqLoads));
            RaisePropertyChanged(nameof(DrawBoussinesqLoadsZ));
            RaisePropertyChanged(nameof(DrawBoussinesqLoadsA));
            RaisePropertyChanged(nameof(DrawBoussinesqLoadsL));
            RaisePropertyChanged(nameof(DrawBoussinesqLoadsQ));

            RaisePropertyChanged(nameof(DrawLinearLoads));
            RaisePropertyChanged(nameof(DrawLinearLoadsZ));
            RaisePropertyChanged(nameof(DrawLinearLoadsF));
            RaisePropertyChanged(nameof(DrawLinearLoadsAlpha));
            
            RaisePropertyChanged(nameof(DrawDistributedLoads));
            RaisePropertyChanged(nameof(DrawDistributedLoadsZ1));
            RaisePropertyChanged(nameof(DrawDistributedLoadsQ1));
            RaisePropertyChanged(nameof(DrawDistributedLoadsZ2));
            RaisePropertyChanged(nameof(DrawDistributedLoadsQ2));
            RaisePropertyChanged(nameof(DrawDistributedLoadsAlpha));

            // The wave group is raised under its view-model names (DrawP1 and so on). The
            // DrawWaveLoads-prefixed model names are not properties of this class, so nameof would
            // not compile with them.
            RaisePropertyChanged(nameof(DrawWaveLoads));
            RaisePropertyChanged(nameof(DrawFrontNullPressureLevel));
            RaisePropertyChanged(nameof(DrawP1));
            RaisePropertyChanged(nameof(DrawP1Level));
            RaisePropertyChanged(nameof(DrawP2));
            RaisePropertyChanged(nameof(DrawP2Level));
            RaisePropertyChanged(nameof(DrawP3));
            RaisePropertyChanged(nameof(DrawP3Level));

            // The seismic block ends the list, matching the last declared switches. A property
            // missing from this list keeps a stale value in the view after a scenario change.
            RaisePropertyChanged(nameof(DrawSeimsmicConditions));
            RaisePropertyChanged(nameof(DrawSeimsmicConditionsKh));
            RaisePropertyChanged(nameof(DrawSeimsmicConditionsKv));
            RaisePropertyChanged(nameof(DrawSeimsmicConditionsMethod));
        }

        #endregion IMember Implementation
    }
}
