/*
 * Holds the water condition for one side: a level Zw, a condition type and a numbered list of
 * pressure points. New points are numbered from the current count. RemoveItem deletes by that
 * number and leaves the numbers of the remaining points as they are.
 */
using System.Collections.Generic;
using System.Linq;
using Business.Dralelia.Interface;
using Business.Interfaces;
using Common.Enums;


namespace Business.Dralelia
{
    public class HydraulicCondition : IHydraulicCondition
    {
        public double Zw { get; set; }

        public HydraulicConditionType Condition { get; set; }

        public List<IPressure> Pressures { get; set; } = new List<IPressure>();

        public void Clear()
        {
            Pressures.Clear();
        }

        /// <summary>
        /// Returns the live list, so changes made by the caller change this condition.
        /// </summary>
        public List<IPressure> GetItems()
        {
            return Pressures;
        }

        public void AddItem(IPressure item, bool replace)
        {
            item.Number = Pressures.Count + 1;            
            Pressures.Add(item);
        }

        public IPressure CreateAndAddItem(IDataProvider provider)
        {
            var pressure = provider.Get<IPressure>();
            pressure.Number = Pressures.Count + 1;
            Pressures.Add(pressure);
            return pressure;
        }

        public void RemoveItem(int number)
        {
            Pressures.RemoveAll(x => x.Number == number);
        }

        /// <summary>
        /// Each point is copied through its own CopyFrom into a new list; a null list stays null.
        /// </summary>
        public IHydraulicCondition CopyFrom()
        {
            return new HydraulicCondition
            {
                Condition = Condition,
                Zw = Zw,
                Pressures = Pressures?.ToList().ConvertAll(x => x.CopyFrom())
            };
        }
    }
}
