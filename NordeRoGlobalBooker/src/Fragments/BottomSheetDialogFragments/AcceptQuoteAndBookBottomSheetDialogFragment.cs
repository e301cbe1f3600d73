/*
 * Shows a bottom sheet with a title and two buttons. Accepting runs the caller's callback and then
 * closes the sheet; cancelling only closes it. The sheet also acts on AddressSelectionFragment.
 * 100 ms after construction, a posted runnable asks the FragmentsManager singleton to force-close
 * that fragment. Until OnDestroy, the sheet dismisses itself whenever the manager raises
 * OnAddressActivityFragment. Back presses and outside taps are ignored, so the buttons and that
 * event are the only ways to close it here.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;

namespace NordeRo.GlobalBooker.Fragments.BottomSheetDialogFragments
{
    public class AcceptQuoteAndBookBottomSheetDialogFragment : BottomSheetDialogFragment
    {
        private string _title;
        private readonly Action _callbackAction;
        private Android.OS.Handler _addressSelectionCheckHandler;
        private Java.Lang.Runnable _addressSelectionCheckRunnable;
        private readonly Android.Support.V7.App.AppCompatActivity _activity;

        public AcceptQuoteAndBookBottomSheetDialogFragment(string title, Action callbackAction, AppCompatActivity activity)
        {
            _title = title;
            _callbackAction = callbackAction;
            _activity = activity;

            // Handler() binds to the Looper of the thread that runs the constructor, so the
            // delayed check runs on that thread.
            _addressSelectionCheckHandler = new Android.OS.Handler();
            _addressSelectionCheckRunnable = new Java.Lang.Runnable(CheckActiveFragment);

            // The handler is removed in OnDestroy, so the singleton does not keep this instance
            // alive or call Dismiss on it after it has gone.
            Managers.FragmentsManager.Instance.OnAddressActivityFragment += HandleAddressActivityFragment;

            // The check is posted once per instance, 100 ms after construction.
            _addressSelectionCheckHandler.PostDelayed(_addressSelectionCheckRunnable, 100);
        }

        private void HandleAddressActivityFragment(object sender, EventArgs args)
        {
            Dismiss();
        }

        public override void OnDestroy()
        {
            Managers.FragmentsManager.Instance.OnAddressActivityFragment -= HandleAddressActivityFragment;
            base.OnDestroy();
        }

        private void CheckActiveFragment()
        {
            Managers.FragmentsManager.Instance.ForceCloseFragment(_activity, typeof(AddressSelectionFragment));
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.AcceptQuoteAndBookBottomSheetFragmentLayout, container, false);

            var lblTitle = view.FindViewById<TextView>(Resource.Id.lblTitle);
            lblTitle.Text = _title;

            var btnAcceptAndBook = view.FindViewById<TextView>(Resource.Id.btnAcceptAndBook);
            btnAcceptAndBook.Click += (object sender, EventArgs args) =>
            {
                // The callback runs before Dismiss, while the sheet is still attached.
                _callbackAction();
                Dismiss();
            };

            var btnDismiss = view.FindViewById<TextView>(Resource.Id.btnCancel);
            btnDismiss.Click += (object sender, System.EventArgs args) =>
            {
                Dismiss();
            };

            return view;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            Dialog dialog = base.OnCreateDialog(savedInstanceState);
            // With both flags off, back presses and outside taps leave the sheet open, and the
            // user must pick a button.
            dialog.SetCancelable(false);
            dialog.SetCanceledOnTouchOutside(false);
            return dialog;
        }
    }
}
