/*
 * Offers a split-fare action and a track-my-taxi action as a small menu, plus a Cancel button.
 * Either action may be null, and its button and separator are then hidden, so the menu shows only
 * the choices the caller supplies. Each action button runs its action and then dismisses the
 * dialog. Back presses and outside taps are disabled, so Cancel or one of the actions is the only
 * way out.
 */
using System;

using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

namespace NordeRo.GlobalBooker.Fragments.DialogFragments {
    public class SplitFareTrackMyTaxiDialogFragment : DialogFragment {

        private readonly Action _splitFareAction;
        private readonly Action _trackMyTaxiAction;
       
        public SplitFareTrackMyTaxiDialogFragment(Action splitFareAction, Action trackMyTaxiAction) {
            _splitFareAction = splitFareAction;
            _trackMyTaxiAction = trackMyTaxiAction;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            // Uses Dialog without a null check, so this expects the fragment to be shown as a
            // dialog; the title is set to empty.
            Dialog.SetTitle("");
            View v = inflater.Inflate(Resource.Layout.SplitFareTrackMyTaxiDialogFragment, container, false);

            var btnSplitFare = v.FindViewById<TextView>(Resource.Id.btnSplitFare);
            var splitFareSeparator = v.FindViewById<View>(Resource.Id.splitFareSeparator);
            // A null action hides its separator line as well as its button, so no divider is left
            // standing next to an empty row.
            if (_splitFareAction == null) {
                btnSplitFare.Visibility = ViewStates.Gone;
                splitFareSeparator.Visibility = ViewStates.Gone;
            }
            var btnTrackMyTaxi = v.FindViewById<TextView>(Resource.Id.btnTrackMyTaxi);
            var trackMyTaxiSeparator = v.FindViewById<View>(Resource.Id.trackMyTaxiSeparator);
            if (_trackMyTaxiAction == null) {
                btnTrackMyTaxi.Visibility = ViewStates.Gone;
                trackMyTaxiSeparator.Visibility = ViewStates.Gone;
            }

            var btnCancel = v.FindViewById<TextView>(Resource.Id.btnCancel);

            btnSplitFare.Click += (sender, args) => {
                _splitFareAction?.Invoke();
                Dismiss();
            };

            btnTrackMyTaxi.Click += (sender, args) => {
                _trackMyTaxiAction?.Invoke();
                Dismiss();
            };

            btnCancel.Click += (sender, args) => {
                Dismiss();
            };

            return v;
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState) {
            var dialog = base.OnCreateDialog(savedInstanceState);
            dialog.SetCancelable(false);
            dialog.SetCanceledOnTouchOutside(false);
            return dialog;
        }
    }
}
