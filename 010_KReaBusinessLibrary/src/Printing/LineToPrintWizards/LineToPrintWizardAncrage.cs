/*
 * Shared properties of anchorage-style printed rows: a text number plus five Data values, which
 * subclasses list by name as printable columns.
 */
using KReaBusinessLibrary.ConvertibleData;

namespace KReaBusinessLibrary.Printing.LineToPrintWizards
{
    public abstract class LineToPrintWizardAncrage : LineToPrintWizard
    {
        public string Numero { get; set; }
        public Data E { get; set; }
        public Data S { get; set; }
        public Data Lu { get; set; }
        public Data Eh { get; set; }
        public Data K { get; set; }
    }
}
