/*
 * Presents two actions, one for adding from contacts and one for adding manually, plus a Cancel
 * button. Each button runs its callback when one was given and then dismisses the dialog. Both
 * buttons stay visible even when their callback is null, and tapping such a button simply closes
 * the dialog.
 */
using System;

using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

namespace NordeRo.GlobalBooker.Fragments.DialogFragments {
    public class SplitPaymentAddDialogFragment : DialogFragment {

        private readonly Action _addFromContactsAction;
        private readonly Action _addManuallyAction;
       
        public SplitPaymentAddDialogFragment(Action addFromContactsAction, Action addManuallyAction) {
            _addFromContactsAction = addFromContactsAction;
            _addManuallyAction = addManuallyAction;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            Dialog.SetTitle("");
            View v = inflater.Inflate(Resource.Layout.SplitPaymentAddDialogFragment, container, false);

            var btnAddFromContacts = v.FindViewById<TextView>(Resource.Id.btnAddFromContacts);
            var btnAddManually = v.FindViewById<TextView>(Resource.Id.btnAddManually);
            var btnCancel = v.FindViewById<TextView>(Resource.Id.btnCancel);

            btnAddFromContacts.Click += (sender, args) => {
                _addFromContactsAction?.Invoke();
                Dismiss();
            };

            btnAddManually.Click += (sender, args) => {
                _addManuallyAction?.Invoke();
                Dismiss();
            };

            btnCancel.Click += (sender, args) => {
                Dismiss();
            };

            return v;
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState) {
            var dialog = base.OnCreateDialog(savedInstanceState);
            // Back presses and outside taps are ignored, so only one of the three buttons closes
            // the dialog.
            dialog.SetCancelable(false);
            dialog.SetCanceledOnTouchOutside(false);
            return dialog;
        }
    }
}
