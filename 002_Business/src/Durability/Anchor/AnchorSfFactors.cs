/*
 * Holds three safety factors as plain settable values, either given to the constructor or set one
 * by one. Copyfrom returns a separate instance with the same three values.
 */
using Common.Enums;

namespace Business.Durability.Anchor
{
    /// <summary>
    /// Safety factors for the shaft and thread checks and for the TORREVAN net area check.
    /// </summary>
    public class AnchorSfFactors : IAnchorSfFactors
    {
        /// <summary>
        /// Leaves all three factors at 0.
        /// </summary>
        public AnchorSfFactors()
        {
            
        }

        public AnchorSfFactors(double sfAsdoShaft, double sfAsdoThread, double sfTorrevanNetArea)
        {
            this.SfAsdoShaft = sfAsdoShaft;
            this.SfAsdoThread = sfAsdoThread;
            this.SfTorrevanNetArea = sfTorrevanNetArea;
        }

        public double SfAsdoShaft
        {
            get;
            set;
        }
        public double SfAsdoThread
        {
            get;
            set;
        }
        public double SfTorrevanNetArea
        {
            get;
            set;
        }

        public IAnchorSfFactors Copyfrom()
        {
            return new AnchorSfFactors() { SfAsdoShaft = this.SfAsdoShaft, SfAsdoThread=this.SfAsdoThread,SfTorrevanNetArea=this.SfTorrevanNetArea};
        }
    }
}
