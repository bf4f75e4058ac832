/*
 * Hydraulic condition made of a condition type, a water level Zw and a Pressures list. The list's
 * entries can also be reached through the IModelContainer<IPressure> item methods.
 */
using System.Collections.Generic;
using Business.Interfaces;
using Common.Enums;

namespace Business.Dralelia.Interface
{
    public interface IHydraulicCondition : IModelContainer<IPressure>
    {
        IHydraulicCondition CopyFrom();

        HydraulicConditionType Condition { get; set; }

        double Zw { get; set; }

        List<IPressure> Pressures { get; set; }
    }
}
