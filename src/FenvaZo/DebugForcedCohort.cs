/*
 * Maps a stored index to an A/B test cohort, loading the settings asset from Resources lazily on
 * the first GetCohort call; index 0 counts as empty and index 1 as a forced no-cohort.
 */
using System;
using UnityEngine;

namespace FenvaZo
{
    [Serializable]
    public class DebugForcedCohort
    {
        public int index;
        private VoodooSettings settings;
        public DebugForcedCohort()
        {
            index = 0;
        }

        public string GetCohort()
        {
            if(settings == null)
            {
                settings = Resources.Load<VoodooSettings>("VoodooSettings");
            }
            var cohorts = settings.RunningABTests;
            
            // Indices 0 to 2 give "Control"; from 3 up, index 3 selects RunningABTests[0], index 4
            // selects RunningABTests[1], and so on.
            if (index >= 3)
                return cohorts[index - 3];
            return "Control";
        }

        public bool HasForcedNoCohort()
        {
            return index == 1;
        }

        public bool IsNotEmpty()
        {
            return index > 0; 
        }
    }
}
