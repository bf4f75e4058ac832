using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using Business.Dralelia;
using Business.Dralelia.Interface;
using Common.Enums;
using Common.Utils;
using Common.Language;
using Common.Extensions;
using ViewModels;
using Business.Shared.Interface;
using Providers.Conversion;
using UnitsNet;
using UnitSystem = Common.Enums.UnitSystem;
using ViewModels.Shared;

namespace Views.Drawing.Dralelia
{
    /// <summary>
    /// Base class of dralelia object represented with the full width of the wall.
    /// </summary>
    public abstract class DrawingFullLengthObject<T> : DrawingObject<T> where T : class
    {
        #region Fields
        /// <summary>
        /// Which side of the wall the object extends toward.
        /// </summary>
        protected SideType _side;
        /// <summary>
        /// The horizontal canvas offset from X at which the full-width drawing ends; its sign
        /// follows the side.
        /// </summary>
        protected double _xEnd;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="T:Views.Drawing.Dralelia.DrawingFullLengthObject`1"/> class.
        /// </summary>
        /// <param name="scenario">Scenario.</param>
        /// <param name="wall">Wall.</param>
        /// <param name="item">Item.</param>
        /// <param name="side">Side.</param>
        /// <param name="wallType">Wall type.</param>
        /// <param name="zMin">Minimum z.</param>
        /// <param name="zMax">Maximum z.</param>
        /// <param name="xMin">Minimum x.</param>
        /// <param name="xMax">Maximum x.</param>
        /// <param name="container">Container.</param>
        /// <param name="unitSystem">Unit system.</param>
        /// <param name="drawAllWalls">If set to <c>true</c> draw all walls.</param>
        public DrawingFullLengthObject(IDraleliaScenario scenario, IWall wall, T item, SideType side, WallDisplayType wallType,
                                   double zMin, double zMax, double xMin, double xMax, Canvas container, UnitSystem unitSystem, bool drawAllWalls) :
        base(scenario, wall, item, wallType, zMin, zMax, xMin, xMax, container, unitSystem, drawAllWalls)
        {
            _side = side;
            // This is computed once at construction, so a later change of side or scenario needs a
            // new instance.
            CalculateXEnd();
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Calculates the x extremity.
        /// </summary>
        protected void CalculateXEnd()
        {
            // With two walls in a working-area study, the object stops half a unit short of the
            // midpoint between the walls, so the two drawings do not meet.
            if (_scenario.ProjectType == DraleliaProjectType.HeadWallAndAnchorWall &&
                _drawAllWalls)
            {
                if (_wallType == WallDisplayType.AnchorWall)
                {
                    if (_side == SideType.FrontSide)
                    {
                        _xEnd = GetPositionFromX(_scenario.DistanceBetweenWalls / 2 + 0.5) - X;
                    }
                    else
                    {
                        _xEnd = GetPositionFromX(_xMax) - X;
                    }
                }
                else
                {
                    if (_side == SideType.FrontSide)
                    {
                        // The right side reaches canvas x 0, expressed as an offset from X.
                        _xEnd = -X;
                    }
                    else
                    {
                        _xEnd = GetPositionFromX(_scenario.DistanceBetweenWalls / 2 - 0.5) - X;
                    }
                }
            }
            else
            {
                if (_side == SideType.FrontSide)
                {
                    _xEnd = -X;
                }
                else
                {
                    _xEnd = GetPositionFromX(_xMax) - X;
                }
            }
        }

        #endregion
    }
}
