/*
 * Adds to a three-label column a delegate that pulls the cell value out of a row object of type T,
 * so a column is not tied to a named property. The three constructors differ only in which of
 * width and height they override. Any size left unset keeps the 44 by 13 default from
 * PropertiesToDisplay.
 */
using System;

namespace KReaBusinessLibrary.Printing.PropertiesToDisplay
{
    public class CustomAutoPropertiesToDisplay<T> : CustomPropertiesToDisplay
    {
        private readonly Func<T, object> _propertyGetter;
        public CustomAutoPropertiesToDisplay(string libelleUp, string libelleMiddle, string libelleBottom, Func<T, object> propertyGetter, TypCell typCell = TypCell.unique)
            : base(libelleUp, libelleMiddle, libelleBottom, typCell)
        {
            _propertyGetter = propertyGetter;
        }
        public CustomAutoPropertiesToDisplay(string libelleUp, string libelleMiddle, string libelleBottom, Func<T, object> propertyGetter, int width, TypCell typCell = TypCell.unique)
            : base(libelleUp, libelleMiddle, libelleBottom, typCell)
        { 
            _propertyGetter = propertyGetter;
            Width = width;
        }

        /// <summary>
        /// Mind the parameter order: here width and height come before the getter, unlike in the
        /// other two constructors.
        /// </summary>
        public CustomAutoPropertiesToDisplay(string libelleUp, string libelleMiddle, string libelleBottom, int width, int height, Func<T, object> propertyGetter, TypCell typCell = TypCell.unique)
            : base(libelleUp, libelleMiddle, libelleBottom, typCell)
        {
            _propertyGetter = propertyGetter;
            Width = width;
            Height = height;
        }
        /// <summary>
        /// This runs the stored delegate on obj. If the getter is null, the call throws
        /// NullReferenceException, and any exception raised by the getter passes straight through.
        /// </summary>
        public object GetPropertyValue(T obj)
        {
            return _propertyGetter(obj);
        }
    }
}
