using System.Collections.Generic;
using System.Linq;
using Common.Language;
using Business.Interfaces;
using System.Runtime.CompilerServices;
using Business.Shared.Interface;
using Common.Enums;
using Common.Utils;

namespace Business.Durability.Interface
{
    /// <summary>
    /// Rates come either from a chosen table or from values entered by hand, as
    /// ManualCorrosionEntryType selects.
    /// </summary>
    public interface ICorrosionRates : IModelContainer<ICorrosionValue>
    {
        ICorrosionRates CopyFrom();

        /// <summary>
        /// Specify if the user want to give the table manually or selecting it from the list
        /// </summary>
        ManualCorrosionEntryType ManualCorrosionEntryType { get; set; }

        CorrosionEntryType CorrosionType { get; set; }

        ICorrosionTable Table { get; set; }

        List<ICorrosionValue> Corrosions { get; set; }
    }
}
