using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Fragments.DialogFragments
{
    /// <summary>
    /// Lets the user pick a tip from a wheel of the tips the service offers (the home service's,
    /// else the roaming one's), starting at the given tip. Select hands a copy of the chosen tip to
    /// the callback; Cancel closes without calling it.
    /// </summary>
    public class TipSelectionDialogFragment : DialogFragment
    {
        private readonly IList<TipInfo> _tips = GlobalBookerModel.Instance.HomeServiceDetails?.Tips ?? GlobalBookerModel.Instance.RoamingServiceDetails?.Tips ?? new List<TipInfo>();
        private readonly TipInfo _selectedTip;
        private readonly Action<TipInfo> _callbackAction;
        private readonly int _layoutId;
        private readonly bool _cancelReportsNoTip;

        public TipSelectionDialogFragment(TipInfo selectedTip, Action<TipInfo> callbackAction)
            : this(selectedTip, callbackAction, Resource.Layout.TipPicker, false)
        {
        }

        /// <summary>
        /// For a tip wheel drawn from another layout with the same view ids; cancelReportsNoTip
        /// makes its cancel button call back with null.
        /// </summary>
        protected TipSelectionDialogFragment(TipInfo selectedTip, Action<TipInfo> callbackAction, int layoutId, bool cancelReportsNoTip)
        {
            _selectedTip = selectedTip;
            _callbackAction = callbackAction;
            _layoutId = layoutId;
            _cancelReportsNoTip = cancelReportsNoTip;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(_layoutId, container, false);

            var tipPicker = view.FindViewById<NumberPicker>(Resource.Id.tipPicker);
            if (_tips.Count > 0)
            {
                tipPicker.SetDisplayedValues(_tips.Select(tip => tip.Name).ToArray());
                tipPicker.MinValue = 0;
                tipPicker.MaxValue = _tips.Count - 1;
                tipPicker.WrapSelectorWheel = false;
                // Tips are matched by type and amount; with no match the first tip is shown.
                tipPicker.Value = Math.Max(0, _tips.IndexOf(_selectedTip));
            }

            var btnSelect = view.FindViewById<Button>(Resource.Id.btnSelect);
            btnSelect.Enabled = _tips.Count > 0;
            btnSelect.Click += (sender, args) =>
            {
                _callbackAction?.Invoke(_tips[tipPicker.Value].Clone() as TipInfo);
                Dismiss();
            };

            view.FindViewById<Button>(Resource.Id.btnCancel).Click += (sender, args) =>
            {
                if (_cancelReportsNoTip)
                {
                    _callbackAction?.Invoke(null);
                }
                Dismiss();
            };

            return view;
        }
    }
}
