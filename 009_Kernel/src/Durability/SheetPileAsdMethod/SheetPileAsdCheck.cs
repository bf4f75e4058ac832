/*
 * Checks a sheet pile section under allowable stress design. The applied stress adds three parts:
 * bending, the moment of the eccentric normal force, and the normal force over the area. It is
 * compared with Fy divided by the safety factor passed in, and Sf, Uf and Valid derive from that
 * comparison.
 */
using Business.Durability;
using Business.Durability.Interface;
using System;
using Common.Enums;
using Business.Shared.Interface;
using Business.Shared;
using Common.Extensions;

namespace Kernel.Durability.SheetPileAsdMethod
{
    public class SheetPileAsdCheck : ISheetPileAsdCheck
    {
        public ISheetSection _ssp;
        public ILoads _loads;
        public double _fs { get; set; }
        public double Ecc;

        #region Constructor
        public SheetPileAsdCheck(ISheetSection ssp, ILoads loads, double Ecc, double Fs)
        {
            _ssp = ssp;
            _loads = loads;
            this.Ecc = Ecc;
            this._fs = Fs;
        }
        #endregion

        public bool Needed
        {
            get
            {
                // The check is skipped only when both the moment and the normal force are zero.
                return _loads.MEdAbs != 0 || _loads.NEd != 0;
            }
        }

        public double SigmaApplied
        {
            get
            {
                double MEd = Math.Abs(_loads.MEd);//Valore assoluto del momento
                double NEd = _loads.NEd;//Normale di progetto
                double Wel = _ssp.Wel;//Momento resistente
                double Area = _ssp.Area;
                double ecc = this.Ecc;//eccentricita
                double SigmaM = MEd / Wel;//Sforzo di progetto per momento
                double SigmaEcc = NEd * (ecc / Wel); //Sforzo di progetto per eccentricita normale
                double SigmaN = NEd / Area;//Sforzo di progetto per normale senza eccentricità

                
                // Only the moment is taken as absolute; NEd keeps its sign. Example: MEd -100, Wel
                // 2, NEd 10, ecc 0.5 and Area 5 give 50 + 2.5 + 2 = 54.5.
                double SigmaTot = SigmaM + SigmaEcc + SigmaN;//Totale
                return SigmaTot;
            }
        }
        public double SigmaAllowable
        {
            get
            {
                return _ssp.Grade.Fy / _fs;
            }
        }
        public double Sf
        {
            get
            {
                // With no applied stress the factor is set to 10 to avoid dividing by zero;
                // otherwise Fy 355 over an applied 100 gives 3.55.
                if (SigmaApplied != 0)
                {
                    return _ssp.Grade.Fy / SigmaApplied;
                }
                else
                {
                    return 10; //Questi sono per completezza
                }
            }
        }
        public double Uf
        {
            get
            {
                // Example: Fy 355 and Fs 1.5 allow 236.7, so an applied 100 gives about 0.42.
                return SigmaApplied / SigmaAllowable;
            }
        }
        public bool Valid
        {
            get
            {
                if (SigmaApplied <= SigmaAllowable)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        public double BendingMomentCapacity
        {
            get
            {
                // No safety factor is applied here, unlike SigmaAllowable.
                return _ssp.Grade.Fy * _ssp.Wel;
            }
        }

    }
}
