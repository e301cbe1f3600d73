/*
 * Asks for a four-digit PIN in an untitled dialog on a transparent window, and focuses the text
 * field and forces the soft keyboard open as soon as the view is built. Each text change re-checks
 * whether the OK button should be enabled, and the keyboard's Go action reuses the OK click
 * handler. OK parses the trimmed text and passes the number to the callback. OK and Cancel both
 * hide the keyboard before dismissing, and Cancel also runs its own callback.
 */
using System;

using Android.Content;
using Android.OS;
using Android.Views;
using Android.Support.V4.App;
using Android.Views.InputMethods;
using Android.Widget;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace NordeRo.GlobalBooker.Fragments.DialogFragments {
    public class PinInfoDialog : DialogFragment {

        private readonly Action<int> _callbackAction;
        private readonly Action _cancelCallbackAction;
        private readonly string _value;

        public PinInfoDialog(Action<int> callbackAction, Action cancelCallbackAction) {
            _callbackAction = callbackAction;
            _cancelCallbackAction = cancelCallbackAction;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            var imm = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);

            View v = inflater.Inflate(Resource.Layout.PinInfoDialog, container, false);

            if (Dialog?.Window != null) {
                Dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
                Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            }

            var lblTitle = v.FindViewById<TextView>(Resource.Id.lblTitle);
            var txtValue = v.FindViewById<EditText>(Resource.Id.txtValue);
            txtValue.RequestFocus();
            imm.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.None);
            var cancelButton = v.FindViewById<TextView>(Resource.Id.btnCancel);
            var btnOk = v.FindViewById<TextView>(Resource.Id.btnOk);
            btnOk.Enabled = !string.IsNullOrWhiteSpace(_value);

            // Go is routed through CallOnClick so keyboard submission and tapping OK share one
            // handler.
            txtValue.EditorAction += (sender, args) => {
                if (args.ActionId == Android.Views.InputMethods.ImeAction.Go) {
                    btnOk.CallOnClick();
                }
            };

            txtValue.TextChanged += (sender, args) => {
                // Text is trimmed before the length check, so "1234 " counts as four characters;
                // any other length disables OK.
                if (string.IsNullOrWhiteSpace(args.Text?.ToString()?.Trim()) || args.Text?.ToString()?.Trim()?.Length != 4) {
                    btnOk.Enabled = false;
                    return;
                }

                if (int.TryParse(args.Text?.ToString()?.Trim(), out _)) {
                    btnOk.Enabled = true;
                }
            };

            btnOk.Click += (sender, args) => {
                imm.HideSoftInputFromWindow(txtValue.WindowToken, HideSoftInputFlags.None);
                // The PIN leaves as an int, so leading zeros are lost: "0042" reaches the callback
                // as 42. If the text does not parse, the dialog still closes but the callback is
                // not run.
                if (int.TryParse(txtValue.Text?.Trim(), out var val)) {
                    _callbackAction?.Invoke(val);
                }

                Dismiss();
            };

            cancelButton.Click += (sender, args) => {
                imm.HideSoftInputFromWindow(txtValue.WindowToken, HideSoftInputFlags.None);
                _cancelCallbackAction?.Invoke();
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
