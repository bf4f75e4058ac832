/*
 * A list of error message keys; HasError is true when any is present, and CopyFrom replaces all
 * contents.
 */
using System.Collections.Generic;

namespace KReaBusinessLibrary.ConvertibleData
{
    public class ErrorMessages:List<string>
    {
        public bool HasError { get { return Count > 0; } }
        public void CopyFrom(ErrorMessages source)
        {
            Clear();
            AddRange(source);
        }
    }
}
