/*
 * Presents a bottom sheet offering to select a destination. The select button runs the caller's
 * action and closes the sheet, while cancel only closes it. Back presses and outside taps are
 * ignored, so one of the two buttons must be used.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using static Android.Support.Design.Widget.BottomSheetDialog;

namespace NordeRo.GlobalBooker.Fragments.BottomSheetDialogFragments
{
    public class EstimateBottomSheetDialogFragment : BottomSheetDialogFragment
    {
        private readonly Action _callbackAction;

        public EstimateBottomSheetDialogFragment(Action callbackAction)
        {
            _callbackAction = callbackAction;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.EstimateBottomSheetFragmentLayout, container, false);

            var btnSelect = view.FindViewById<TextView>(Resource.Id.btnSelectDestination);
            btnSelect.Click += (object sender, EventArgs args) =>
            {
                // The action runs first, while the sheet is still attached, and only then is the
                // sheet dismissed.
                _callbackAction();
                Dismiss();
            };

            var btnCancel = view.FindViewById<TextView>(Resource.Id.btnCancel);
            btnCancel.Click += (object sender, EventArgs args) =>
            {
                Dismiss();
            };

            return view;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var dialog = base.OnCreateDialog(savedInstanceState);
            // With both flags off, only btnSelectDestination or btnCancel can close the sheet, so
            // the action never runs on a stray tap.
            dialog.SetCancelable(false);
            dialog.SetCanceledOnTouchOutside(false);
            return dialog;
        }
    }
}
