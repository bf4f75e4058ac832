/*
 * Wraps one configured corrosion table for display, building a line view model for each of its
 * lines when constructed and giving its names in the current language.
 */
using Business.Durability.Interface;
using Business.Interfaces;
using GalaSoft.MvvmLight.Messaging;
using ViewModels.Shared;
using System.Linq;
using System.Collections.Generic;
using Common.Language;

namespace ViewModels.ViewModels.Durability.Corrosion.Data
{
    public class CorrosionTableDataViewModel : HandleConversionViewModel<IDurabilityScenario>
    {
        public ICorrosionTable CorrosionTable;

        public CorrosionTableDataViewModel(ICorrosionTable corrosionTable, IMessenger messenger) : base(messenger)
        {
            CorrosionTable = corrosionTable;
            // Lines are built once here, so later changes to the table's line collection are not
            // reflected.
            Lines = CorrosionTable.Lines.Select(x => new CorrosionTableLineViewModel(messenger, x)).ToList(); 
        }
        public string Name { get { return CorrosionTable.Name; } }
        public string DisplayedName { get { return LanguageProvider.Get(Name); } }
        public List<CorrosionTableLineViewModel> Lines { get; }
        public List<int> Years { get { return CorrosionTable.Years; } }

        public override void ResetValues() { }
        public override void SyncWithModel() { }

        /// <summary>
        /// A language change calls this so every line and the table's displayed name are translated
        /// again; there is no other state to refresh.
        /// </summary>
        public override void Update()
        {
            Lines.ForEach(x =>
            {
                x.Update();
            });

            this.RaisePropertyChanged("DisplayedName");
        }
    }
}
