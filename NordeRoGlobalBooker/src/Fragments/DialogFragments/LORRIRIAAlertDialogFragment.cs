/*
 * Shows a title and a message in the single-button dialog layout. The constructor only stores the
 * three values; OnCreateView binds them to the views and wires up the OK click.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

namespace NordeRo.GlobalBooker.Fragments.DialogFragments
{
    /// <summary>
    /// A message with one OK button. OK runs the action, if any, and closes the dialog; without a
    /// title only the message is shown.
    /// </summary>
    public class LORRIRIAAlertDialogFragment : DialogFragment
    {
        private readonly string _title;
        private readonly string _message;
        private readonly Action _onOkAction;

        public LORRIRIAAlertDialogFragment(string title, string message, Action onOkAction)
        {
            _title = title;
            _message = message;
            _onOkAction = onOkAction;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.SingleButtonDialog, container, false);

            var lblTitle = view.FindViewById<TextView>(Resource.Id.lblTitle);
            lblTitle.Text = _title;
            // A blank or whitespace-only title hides the label completely, instead of leaving an
            // empty strip above the message.
            lblTitle.Visibility = string.IsNullOrWhiteSpace(_title) ? ViewStates.Gone : ViewStates.Visible;
            view.FindViewById<TextView>(Resource.Id.lblDescription).Text = _message;

            view.FindViewById<Button>(Resource.Id.btnOk).Click += (sender, args) =>
            {
                // A null action is skipped, so OK then only closes the dialog; otherwise the
                // action runs first and Dismiss follows.
                _onOkAction?.Invoke();
                Dismiss();
            };

            return view;
        }
    }
}
