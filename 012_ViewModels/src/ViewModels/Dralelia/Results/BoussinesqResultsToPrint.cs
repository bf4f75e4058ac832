/*
 * Two print-side view models that only hold data. BoussinesqUnitResultToPrint is one row of string
 * values plus a Z string. BoussinesqResultsToPrint holds column titles and a list of those rows.
 * All the ResetValues, SyncWithModel and Update overrides are empty, so values change only when a
 * caller sets the properties, and nothing here raises change notifications.
 */
using System.Collections.Generic;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Enums;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Shared;
using Unity;
using UnitsNet;
using GalaSoft.MvvmLight;
using CommonServiceLocator;
using Common.Utils;
using Common.Extensions;

namespace ViewModels.ViewModels.Dralelia.Results
{
    public class BoussinesqUnitResultToPrint : HandleConversionViewModel<IDraleliaScenario>
    {
        public BoussinesqUnitResultToPrint(IMessenger messenger, List<string> values) : base(messenger)
        {
            // The caller's list reference is stored as is, so later changes the caller makes to
            // that list show through Values.
            Values = values;
        }

        public List<string> Values { set; get; }
        public string Z { set; get; }

        public override void ResetValues()
        {
        }

        public override void SyncWithModel()
        {
        }

        public override void Update()
        {
        }
    }

    public class BoussinesqResultsToPrint : HandleConversionViewModel<IDraleliaScenario>
    {
        /// <summary>
        /// Passes a null messenger and RegisterToken.None to the base class.
        /// </summary>
        public BoussinesqResultsToPrint() : base(null, RegisterToken.None) { }

        [InjectionConstructor]
        public BoussinesqResultsToPrint(IMessenger messenger) : base(messenger)
        {

        }
        public List<string> Titles { set; get; }
        public List<BoussinesqUnitResultToPrint> Values { set; get; }

        public override void ResetValues()
        {
        }

        public override void SyncWithModel()
        {
        }

        public override void Update()
        {
        }
    }
}
