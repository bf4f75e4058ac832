/*
 * Wraps one corrosion table line, showing its surroundings as translated text and passing on its
 * year and value pairs.
 */
using Business.Durability.Interface;
using Business.Interfaces;
using Common.Language;
using Common.Utils;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Corrosion.Data
{
    public class CorrosionTableLineViewModel : HandleConversionViewModel<IDurabilityScenario>
    {
        public ICorrosionTableLine CorrosionTableLine;

        public CorrosionTableLineViewModel(IMessenger messenger, ICorrosionTableLine corrosionTableLine) : base(messenger)
        {
            CorrosionTableLine = corrosionTableLine;
        }
        public string Surroundings { get { return CorrosionTableLine.Surroundings; } }
        /// <summary>
        /// A line without values is shown disabled.
        /// </summary>
        public bool IsEnabled { get { return Values != null; } }
        public string DisplayedSurroundings { get { return LanguageProvider.Get(Surroundings); } }
        public List<Pair<int, double>> Values { get { return CorrosionTableLine.Values; } }

        public override void ResetValues() { }
        public override void SyncWithModel() { }

        /// <summary>
        /// Re-raises only the derived properties; Surroundings and Values are read live from the
        /// model line.
        /// </summary>
        public override void Update()
        {
            this.RaisePropertyChanged("IsEnabled");
            this.RaisePropertyChanged("DisplayedSurroundings");
        }
    }
}
