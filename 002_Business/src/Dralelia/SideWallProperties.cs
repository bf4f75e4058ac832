/*
 * Groups the inputs for one side of a wall: hydraulic condition, Caquot loads, a list of
 * Boussinesq loads, soil and a Westergaard flag. CopyFrom builds a copy through each part's own
 * CopyFrom. Boussinesq loads are numbered when they are created and removed by that number.
 */
using System.Collections.Generic;
using Business.Interfaces;
using Business.Dralelia.Interface;

namespace Business.Dralelia
{
    public class SideWallProperties : ISideWallProperties
    {
        public ISideWallProperties CopyFrom()
        {
            return new SideWallProperties
            {
                HydraulicCondition = HydraulicCondition.CopyFrom(),
                CaquotLoads = CaquotLoads.CopyFrom(),
                BoussinesqLoads = BoussinesqLoads?.ConvertAll(x => x.CopyFrom()),
                Soil = Soil.CopyFrom(),
                IsWestergaardActive = IsWestergaardActive
            };
        }

        public bool IsWestergaardActive { get; set; }

        public IHydraulicCondition HydraulicCondition { get; set; } = new HydraulicCondition();
        public ICaquotSoilLoads CaquotLoads { get; set; } = new CaquotSoilLoads();

        public List<IBoussinesqLoads> BoussinesqLoads { get; set; } = new List<IBoussinesqLoads>();

        public ISoil Soil { get; set; } = new Soil();

        public IEnumerable<IBoussinesqLoads> GetItems()
        {
            return BoussinesqLoads;
        }

        public IBoussinesqLoads CreateAndAddItem(IDataProvider provider)
        {
            var newLoad = provider.Get<IBoussinesqLoads>();
            // The number comes from the current count, not from the highest number in use. For
            // example, with loads 1 and 2, removing 1 and then adding a load gives the new load
            // number 2.
            newLoad.Number = BoussinesqLoads.Count + 1;
            BoussinesqLoads.Add(newLoad);
            return newLoad;
        }

        public void RemoveItem(int number)
        {
            // Removes every load that carries the number and leaves the remaining loads' numbers
            // unchanged.
            BoussinesqLoads.RemoveAll(x => x.Number == number);
        }
    }
}
