/*
 * Static show and hide events that any code can raise. Triggering one with no subscriber does
 * nothing because of the null checks.
 */
using System;

namespace FenvaZo
{

    public static class CrossPromoEvents
    {
        public static event Action ShowEvent;
        public static event Action HideEvent;

        public static void TriggerShow()
        {
            if (ShowEvent != null)
                ShowEvent();
        }
        public static void TriggerHide()
        {
            if (HideEvent != null)
                HideEvent();
        }
    }
}
