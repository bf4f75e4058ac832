/*
 * A durability check adds read-only Sf and Uf values to those flags.
 */
using System;
using Business.Shared.Validation;

namespace Business.Shared {
    public interface IDurabilityCheck : ICheck {
        Double Sf { get; }
        Double Uf { get; }
    }
}
