using System;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Fragments.DialogFragments
{
    /// <summary>
    /// Offers to set a default tip, e.g. after a card is added. Select hands the chosen tip to the
    /// callback; Skip calls it with null.
    /// </summary>
    public class DefaultTipSelectionDialogFragment : TipSelectionDialogFragment
    {
        public DefaultTipSelectionDialogFragment(Action<TipInfo> callbackAction)
            : base(null, callbackAction, Resource.Layout.DefaultTipPicker, true)
        {
        }
    }
}
