using System;
using System.Collections.Generic;

namespace Business.Shared.Validation {
    public interface IValidatable {
        /// <summary>
        /// Runs the validation; the messages are then read from Errors.
        /// </summary>
        Boolean IsValidated();
        List<String> Errors{ get; }
    }
}
