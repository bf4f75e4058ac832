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

    /// <summary>
    /// Validation of one item of type T in a scenario of type TScenario.
    /// </summary>
    public interface IValidatable<T, TScenario> : IValidatable
        where T : class
        where TScenario : IScenario {
    }
}
