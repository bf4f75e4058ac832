/*
 * Holds the soil of one wall side: a natural ground level and a list of layers. FillSoils sets
 * each layer's design cohesion before handing the layer to the provider's FillSoil, so the layers
 * and the scenario's factors must be set first. New layers are numbered from the list count and
 * take a color from a palette shared by all Soil instances through a static cursor, which
 * RemoveItem steps back. AddItem either appends a layer or replaces one matched by name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Business.Interfaces;
using Business.Dralelia.Interface;
using Business.Shared.Interface;
using Common.Enums;

namespace Business.Dralelia
{
    public class Soil : ISoil, IModelContainer<ISoilLayer>
    {
        public ISoil CopyFrom()
        {
            return new Soil
            {
                GroundLevel = GroundLevel.CopyFrom(),
                SoilLayers = SoilLayers?.ToList().ConvertAll(x => x.CopyFrom())
            };
        }

        /// <summary>
        /// A static cursor into Colors, shared by every Soil. GetNewColor advances it and wraps at
        /// the end, and RemoveItem moves it back by one.
        /// </summary>
        private static int _colorInd = 0;
        /// <summary>
        /// Twenty colors, handed out in order to new layers and then reused from the start.
        /// </summary>
        private static readonly List<Color> Colors = new List<Color>
        {
            Color.FromRgb(255, 180, 180),
            Color.FromRgb(190, 255, 190),
            Color.FromRgb(200, 200, 255),
            Color.FromRgb(255, 255, 180),
            Color.FromRgb(255, 163, 102),
            Color.FromRgb(235, 153, 255),
            Color.FromRgb(187, 187, 119),
            Color.FromRgb(170, 230, 255),
            Color.FromRgb(140, 140, 140),
            Color.FromRgb(255, 128, 179),
            Color.FromRgb(102, 051, 000),
            Color.FromRgb(128, 000, 000),
            Color.FromRgb(000, 000, 128),
            Color.FromRgb(000, 128, 000),
            Color.FromRgb(204, 204, 000),
            Color.FromRgb(128, 000, 255),
            Color.FromRgb(153, 000, 115),
            Color.FromRgb(128, 064, 064),
            Color.FromRgb(064, 064, 128),
            Color.FromRgb(064, 128, 064)
        };

        public void FillSoils(ISelnozaAbsiProvider provider, IDraleliaScenario scenario, IWall wall)
        {
            foreach (var layer in SoilLayers)
            {
                if (scenario.CalculationMethod == DraleliaCalculationMethod.Eurocode7)
                {
                    // The Eurocode7 method divides characteristic cohesion by the partial factor
                    // for the layer's drainage case; for example, CK 10 with GammaC 1.25 gives CD
                    // 8. Other methods use CK unchanged.
                    var factor = layer.Drained
                        ? scenario.Factors.Drained.GammaC
                        : scenario.Factors.Undrained.GammaC;

                    layer.CD = layer.CK / factor;
                }
                else
                {
                    layer.CD = layer.CK;
                }
                
                // Called after CD is set, so the provider sees this layer's design cohesion.
                provider.FillSoil(scenario, wall, this, layer);
            }
        }

        public Soil()
        {
        }

        public INaturalGroundLevel GroundLevel { get; set; } = new NaturalGroundLevel();

        public List<ISoilLayer> SoilLayers { get; set; } = new List<ISoilLayer>();

        public void Clear()
        {
            SoilLayers.Clear();
        }

        public List<ISoilLayer> GetItems()
        {
            return SoilLayers;
        }

        /// <summary>
        /// As with loads, the number is the count plus one, so after a removal it can repeat a
        /// number still in use.
        /// </summary>
        public ISoilLayer CreateAndAddItem(IDataProvider provider)
        {
            var newItem = provider.Get<ISoilLayer>();
            newItem.Number = SoilLayers.Count + 1;
            newItem.Color = GetNewColor();
            SoilLayers.Add(newItem);
            return newItem;
        }

        /// <summary>
        /// With replace false, the item is appended as number count plus one. With replace true,
        /// the first layer with the same name is swapped out and the new item takes that layer's
        /// number. If no name matches, the item is appended as with false.
        /// </summary>
        public void AddItem(ISoilLayer item, bool replace)
        {
            if (!replace)
            {
                item.Number = SoilLayers.Count + 1;
                SoilLayers.Add(item);
                return;
            }

            for (var i = 0; i < SoilLayers.Count; i++)
            {
                if (SoilLayers[i].Name != item.Name) continue;

                item.Number = SoilLayers[i].Number;
                SoilLayers[i] = item;
                return;
            }

            item.Number = SoilLayers.Count + 1;
            SoilLayers.Add(item);
        }

        public void RemoveItem(int number)
        {
            // Steps the shared color cursor back by one, from 0 wrapping to the last entry. This
            // happens even when no layer has the number, and the next new layer reuses the last
            // color handed out.
            _colorInd--;
            if (_colorInd < 0)
            {
                _colorInd = Colors.Count - 1;
            }
            SoilLayers.RemoveAll(x => x.Number == number);
        }

        /// <summary>
        /// Returns the index just before the first layer whose top lies below Z0. With Z0 5 and
        /// tops 8, 4, 1 it returns 0; with tops 8, 6, 4 it returns 1. If the first top is already
        /// below Z0 the result is -1, and if no top is below Z0 it is 0.
        /// </summary>
        public int GetRealFirstLayerIndex()
        {
            var i = 0;
            var h1 = GroundLevel.Z0;
            for (var ind = 0; ind < SoilLayers.Count; ind++)
            {
                var h2 = SoilLayers[ind].ZTop;

                if (h1 > h2)
                {
                    i = ind - 1;
                    break;
                }
            }

            return i;
        }


        /// <summary>
        /// Returns the color at the shared cursor, then advances the cursor, wrapping to 0 after
        /// the last entry.
        /// </summary>
        public static Color GetNewColor()
        {
            var color = Colors[_colorInd];
            _colorInd++;
            if (_colorInd > Colors.Count - 1)
            {
                _colorInd = 0;
            }

            return color;
        }
    }
}
