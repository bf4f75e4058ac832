/*
 * A copyable section that carries nothing but its Name.
 */
using System;

namespace Business.Shared.Interface
{
    public interface IHzmSection
    {
        IHzmSection CopyFrom();

        String Name { get; set; }
    }
}
