/*
 * A check exposes two read-only flags, Needed and Valid.
 */
using System;
using Business.Shared.Validation;

namespace Business.Shared {
    public interface ICheck {
        Boolean Needed { get; }
        Boolean Valid { get; }
    }
}
