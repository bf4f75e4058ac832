/*
 * Builds a DataTable of steel loss for display in a window. The first column holds the translated
 * surroundings label, and there is one column per year. Each cell is a value in millimetres
 * converted and formatted for the current unit system. Load rebuilds the table from the wall's
 * corrosion rates, and Update and language changes call Load again with the stored window.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using Business.Durability.Interface;
using Common.Enums;
using Common.Extensions;
using Common.Language;
using Common.Utils;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using UnitsNet;
using ViewModels.Messages;
using ViewModels.Shared;

namespace ViewModels.ViewModels.Durability.Corrosion
{
    public class CorrosionTableViewModel : HandleConversionViewModel<IDurabilityScenario>, ICorrosionTableViewModel
    {
        /// <summary>
        /// This constructor passes a null messenger and 0 to the base; no language handler or undo
        /// root is set up.
        /// </summary>
        public CorrosionTableViewModel() : base(null, 0)
        {
        }

        [InjectionConstructor]
        public CorrosionTableViewModel(IMessenger messenger) : base(messenger)
        {
            UndoRootValue = this;
            Messenger.Register<OnChangeLanguageMessage>(this, (x) => OnChangeLanguage(x));
        }

        /// <summary>
        /// Read through the base's _wall on every access, so it always reflects the wall the base
        /// currently holds.
        /// </summary>
        public ICorrosionTable Table => _wall.CorrosionRates.Table;
        public DataTable CorrosionDataTable { get; set; }

        public void Close()
        {
            _window?.Close();
        }

        private Window _window;
        public void Load(Window window)
        {
            _window = window;

            // With no table the previous CorrosionDataTable stays and nothing is raised, but the
            // window is still remembered.
            if (Table == null)
                return;

            CorrosionDataTable = new DataTable();
            CorrosionDataTable.Columns.Add(LanguageProvider.Get("Years"), typeof(string));
            foreach (var year in Table.Years)
            {
                // Column names must be unique, so two equal year values, or a year equal to the
                // translated Years header, make Columns.Add throw a DuplicateNameException.
                CorrosionDataTable.Columns.Add(year.ToString(), typeof(string));
            }

            if (Table.Lines != null)
                foreach (var line in Table.Lines)
                {
                    var list = new List<string>();
                    list.Add(LanguageProvider.Get(line.Surroundings));
                    // A row with no values has only the label cell; DataTable fills the year cells
                    // with DBNull.
                    if(line.Values == null)
                        CorrosionDataTable.Rows.Add(list.ToArray());

                    else
                        CorrosionDataTable.Rows.Add(list
                    .Concat(line.Values.Select(x => Length.FromMillimeters(x.Second).FromMillimetersOrMils(CurrentSystemUnit, "N2", "N0"))).ToArray());
                }

            RaisePropertyChanged("CorrosionDataTable");
        }

        public override void ResetValues()
        {
            ;
        }

        public override void SyncWithModel()
        {
            ;
        }

        /// <summary>
        /// Rebuilding through Load is what makes unit-system and language changes reach the cells
        /// and the translated Years header.
        /// </summary>
        public override void Update()
        {
            Load(_window);

            RaisePropertyChanged("Title");
        }

        public void OnChangeLanguage(OnChangeLanguageMessage message)
        {
            Update();
        }

        public string Title => LanguageProvider.Get("LossOfSteel");
        public double Width => 835;
        /// <summary>
        /// The minimum size equals the size, so the window cannot shrink below 835 by 395.
        /// </summary>
        public double MinWidth => Width;
        public double Height => 395;
        public double MinHeight => Height;

        public bool IsOpened { get; set; }
        public bool CanBeClosed => true;
    }
}
