/*
 * Describes the ground surface on one side of a wall. Type picks the shape, and the Use flags
 * derived from it tell validators which of Z1, A, B and Beta apply. Z0 and DeltaA have no flag and
 * are kept for every type. CopyFrom returns a new instance with all seven stored values.
 */
using System;
using Common.Enums;
using Business.Dralelia.Interface;
namespace Business.Dralelia
{
    public class NaturalGroundLevel : INaturalGroundLevel
    {
        public NGLType Type { get; set; }

        public double Z0 { get; set; }

        public double Z1 { get; set; }

        public double A { get; set; }

        public double B { get; set; }

        public double Beta { get; set; }

        public double DeltaA { get; set; }

        public bool UseZ1
        {
            // Z1, A and B all apply only to the Berm and Embankment types.
            get { return Type == NGLType.Berm || Type == NGLType.Embankment; }
        }

        public bool UseA
        {
            get { return Type == NGLType.Berm || Type == NGLType.Embankment; }
        }

        public bool UseB
        {
            get { return Type == NGLType.Berm || Type == NGLType.Embankment; }
        }

        public bool UseBeta
        {
            // Beta applies only to the Inclined type.
            get { return Type == NGLType.Inclined; }
        }

        public INaturalGroundLevel CopyFrom()
        {
            return new NaturalGroundLevel
            {
                Type = Type,
                Z0 = Z0,
                Z1 = Z1,
                A = A,
                B = B,
                Beta = Beta,
                DeltaA = DeltaA
            };
        }
    }
}
