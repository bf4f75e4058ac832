/*
 * Holds a plate steel grade's yield strengths by thickness band; NaN marks a band that is not
 * available. Each field covers thicknesses above the previous limit up to its own. GetFy picks the
 * band for a thickness, comparing against each limit divided by 1000, and IsTaOk checks that the
 * band has a value. MaxFy, MaxTa and MinTa summarise the defined bands; MaxTa and MinTa give
 * limits as whole numbers such as 16.
 */
using Business.Durability.Interface;
using Common.Enums;

namespace Business.Durability.Anchor
{
    public class PlateSteelGrade : IPlateSteelGrade {
        public static readonly double TMediumValue = 0.04;
        public static readonly double THighValue = 0.08;

        /// <summary>
        /// For example, _fy16 covers thicknesses above 3.0/1000 up to 16.0/1000 in GetFy.
        /// </summary>
        private double _fy3;
        private double _fy16;
        private double _fy40;
        private double _fy50;
        private double _fy63;
        private double _fy80;
        private double _fy90;
        private double _fy100;
        private double _fy125;
        private double _fy140;
        private double _fy150;
        private double _fy200;
        private double _fy250;

        /// <summary>
        /// Leaves every band at 0, not NaN. IsTaOk is then true for any thickness up to 250/1000
        /// and MaxFy is 0; Name is null and Id is 0.
        /// </summary>
        public PlateSteelGrade() {
        }

        public PlateSteelGrade(string name, int id, double fy3, double fy16, double fy40, double fy50, double fy63, double fy80, double fy90, double fy100, double fy125, double fy140, double fy150, double fy200, double fy250) {
            this.Name = name;
            this.Id = id;
            this._fy3 = fy3;
            this._fy16 = fy16;
            this._fy40 = fy40;
            this._fy50 = fy50;
            this._fy63 = fy63;
            this._fy80 = fy80;
            this._fy90 = fy90;
            this._fy100 = fy100;
            this._fy125 = fy125;
            this._fy140 = fy140;
            this._fy150 = fy150;
            this._fy200 = fy200;
            this._fy250 = fy250;
        }

        /// <summary>
        /// Taken as the value of the thinnest band that has a value.
        /// </summary>
        public double MaxFy
        {
            get {
                // If _fy3 is NaN and _fy16 holds 355, the result is 355. When every band is NaN,
                // the result is NaN.
                foreach (double fy in new[] { _fy3, _fy16, _fy40, _fy50, _fy63, _fy80, _fy90, _fy100, _fy125, _fy140, _fy150, _fy200, _fy250 }) {
                    if (!double.IsNaN(fy))
                        return fy;
                }
                return double.NaN;
            }
        }

        /// <summary>
        /// Bands are checked from thin to thick, so the thickest defined band's upper limit is
        /// kept. If bands up to 100 have values and the rest are NaN, the result is 100. With no
        /// defined band the result is 0.
        /// </summary>
        public double MaxTa
        {
            get {
                double t = 0;
                if (!double.IsNaN(_fy3))
                    t = 3;
                if (!double.IsNaN(_fy16))
                    t = 16;
                if (!double.IsNaN(_fy40))
                    t = 40;
                if (!double.IsNaN(_fy50))
                    t = 50;
                if (!double.IsNaN(_fy63))
                    t = 63;
                if (!double.IsNaN(_fy80))
                    t = 80;
                if (!double.IsNaN(_fy90))
                    t = 90;
                if (!double.IsNaN(_fy100))
                    t = 100;
                if (!double.IsNaN(_fy125))
                    t = 125;
                if (!double.IsNaN(_fy140))
                    t = 140;
                if (!double.IsNaN(_fy150))
                    t = 150;
                if (!double.IsNaN(_fy200))
                    t = 200;
                if (!double.IsNaN(_fy250))
                    t = 250;
                return t;
            }
        }

        /// <summary>
        /// Bands are checked from thick to thin, so the thinnest defined band's lower limit is
        /// kept. _fy3 NaN with _fy16 defined gives 3, _fy3 defined gives 0, and no defined band
        /// also gives 0. A NaN band between two defined ones shows in neither MaxTa nor MinTa.
        /// </summary>
        public double MinTa
        {
            get {

                double t = 0;
                if (!double.IsNaN(_fy250))
                    t = 200;
                if (!double.IsNaN(_fy200))
                    t = 150;
                if (!double.IsNaN(_fy150))
                    t = 140;
                if (!double.IsNaN(_fy140))
                    t = 125;
                if (!double.IsNaN(_fy125))
                    t = 100;
                if (!double.IsNaN(_fy100))
                    t = 90;
                if (!double.IsNaN(_fy90))
                    t = 80;
                if (!double.IsNaN(_fy80))
                    t = 63;
                if (!double.IsNaN(_fy63))
                    t = 50;
                if (!double.IsNaN(_fy50))
                    t = 40;
                if (!double.IsNaN(_fy40))
                    t = 16;
                if (!double.IsNaN(_fy16))
                    t = 3;
                if (!double.IsNaN(_fy3))
                    t = 0;
                return t;
            }
        }

        public string Name
        {
            get;
        }

        public int Id
        {
            get;
        }

        /// <summary>
        /// False when the thickness lands in a NaN band or is above 250/1000.
        /// </summary>
        public bool IsTaOk(double t) {
            return !double.IsNaN(GetFy(t));
        }

        /// <summary>
        /// Upper limits are inclusive: 0.016 returns _fy16 and 0.0161 returns _fy40. Zero and
        /// negative thicknesses fall into the first band.
        /// </summary>
        public double GetFy(double t) { 
            if (t <= 3.0/1000)
                return _fy3;
            else if (t <= 16.0 / 1000)
                return _fy16;
            else if (t <= 40.0 / 1000)
                return _fy40;
            else if (t <= 50.0 / 1000)
                return _fy50;
            else if (t <= 63.0 / 1000)
                return _fy63;
            else if (t <= 80.0 / 1000)
                return _fy80;
            else if (t <= 90.0 / 1000)
                return _fy90;
            else if (t <= 100.0 / 1000)
                return _fy100;
            else if (t <= 125.0 / 1000)
                return _fy125;
            else if (t <= 140.0 / 1000)
                return _fy140;
            else if (t <= 150.0 / 1000)
                return _fy150;
            else if (t <= 200.0 / 1000)
                return _fy200;
            else if (t <= 250.0 / 1000)
                return _fy250;
            else
                return double.NaN;
        }


    }
}
