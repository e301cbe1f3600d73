/*
 * Asks the user to confirm cancelling a booking in a bottom sheet. The cancel button runs the
 * caller's action and closes the sheet; the other button only closes it. The dialog ignores back
 * presses and outside taps, so the action runs only on that explicit tap.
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
    public class CancelBookingBottomSheetDialogFragment : BottomSheetDialogFragment
    {
        private readonly Action _callbackAction;

        public CancelBookingBottomSheetDialogFragment(Action callbackAction)
        {
            _callbackAction = callbackAction;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.CancelBookingBottomSheetFragment, container, false);

            var btnCancelBooking = view.FindViewById<TextView>(Resource.Id.btnCancelBooking);
            btnCancelBooking.Click += (object sender, EventArgs args) =>
            {
                // The action runs before Dismiss, so it executes while the sheet is still showing.
                _callbackAction();
                Dismiss();
            };

            var btnNo = view.FindViewById<TextView>(Resource.Id.btnNo);
            btnNo.Click += (object sender, EventArgs args) =>
            {
                Dismiss();
            };

            return view;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var dialog = base.OnCreateDialog(savedInstanceState);
            // Turning both off leaves the two buttons as the only way to close the sheet.
            dialog.SetCancelable(false);
            dialog.SetCanceledOnTouchOutside(false);
            return dialog;
        }
    }
}
