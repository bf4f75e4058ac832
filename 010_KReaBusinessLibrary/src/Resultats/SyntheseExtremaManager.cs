/*
 * Keeps one running extreme value per action code. Each entry is created the first time its code
 * is requested and afterwards updated in place. GetExtrema supplies the stored Data. UpdateExtrema
 * either seeds that Data with the first value or overwrites it with whichever of the old and new
 * values DataHelper.GetMinOrMaxData returns.
 */
using KReaBusinessLibrary.ConvertibleData;
using System.Collections.Generic;

namespace  KReaBusinessLibrary.Resultats
{
    public class SyntheseExtremaManager
    {
        Dictionary<string, Data> _Extrema = new Dictionary<string, Data>();

        public SyntheseExtremaManager() 
        {
        }

        public void UpdateExtrema(string codeAction, Data newValue, bool isMaxValue = true) 
        {
            // This creates the entry if it is missing, so on the first call for a code the check
            // below decides whether the freshly initialized Data still counts as unset.
            Data extrema = GetExtrema(codeAction);
            
            // Initialisation des extrema
            if( DataHelper.IsNullOrVoid(extrema) ){
                // The value is copied into the instance held in the dictionary, so the stored
                // entry changes without the key being reassigned.
                extrema.CopyFrom(newValue);
                return;
            }

            Data ExtremaPeak = DataHelper.GetMinOrMaxData(extrema, newValue, isMaxValue);

            extrema.CopyFrom(ExtremaPeak);
        }

        public Data GetExtrema(string codeAction)
        {
            Data extrema = null;
            if (!_Extrema.ContainsKey(codeAction)){
                // The extrema variable is still null when it is passed here.
                extrema = DataHelper.GetInitializedData(extrema,"Effort", EnumDataType.Effort, true);
                _Extrema.Add(codeAction, extrema);
            }
            else{
                // The loop scans the entries for the matching key and returns the stored reference
                // itself. A caller that changes the returned Data therefore changes the manager's
                // value as well.
                foreach (KeyValuePair<string, Data> currentDataContainer in _Extrema){
                    if (currentDataContainer.Key == codeAction){
                        extrema = currentDataContainer.Value;
                    }
                }
            }

            return extrema;
        }
    }
}
