/*
 * Shows a title, a message and two buttons labelled by the caller, inflated from a layout chosen
 * at construction. The public constructor uses the plain two-button layout. The protected one lets
 * subclasses such as the book-another-taxi dialog supply their own layout. OnCreateView reads the
 * stored values once, when the view is built.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

namespace NordeRo.GlobalBooker.Fragments.DialogFragments
{
    /// <summary>
    /// A message with two buttons labelled by the caller. Each button runs its own action, if
    /// any, and closes the dialog.
    /// </summary>
    public class LORRIRIAAlertDialogWithTwoButtons : DialogFragment
    {
        private readonly string _title;
        private readonly string _message;
        private readonly string _buttonOneText;
        private readonly string _buttonTwoText;
        private readonly Action _buttonOneAction;
        private readonly Action _buttonTwoAction;
        /// <summary>
        /// Any layout passed here must contain lblTitle, lblDescription, btnOne and btnTwo, because
        /// OnCreateView sets each view it finds directly.
        /// </summary>
        private readonly int _layoutId;

        public LORRIRIAAlertDialogWithTwoButtons(string title, string message, string buttonOneText, string buttonTwoText, Action buttonOneAction, Action buttonTwoAction)
            : this(title, message, buttonOneText, buttonTwoText, buttonOneAction, buttonTwoAction, Resource.Layout.TwoButtonsDialog)
        {
        }

        /// <summary>
        /// For dialogs of the same shape drawn from another layout with the same view ids.
        /// </summary>
        protected LORRIRIAAlertDialogWithTwoButtons(string title, string message, string buttonOneText, string buttonTwoText, Action buttonOneAction, Action buttonTwoAction, int layoutId)
        {
            _title = title;
            _message = message;
            _buttonOneText = buttonOneText;
            _buttonTwoText = buttonTwoText;
            _buttonOneAction = buttonOneAction;
            _buttonTwoAction = buttonTwoAction;
            _layoutId = layoutId;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(_layoutId, container, false);

            // Unlike the one-button alert, the title label stays visible here even when the title
            // is blank.
            view.FindViewById<TextView>(Resource.Id.lblTitle).Text = _title;
            view.FindViewById<TextView>(Resource.Id.lblDescription).Text = _message;

            var btnOne = view.FindViewById<Button>(Resource.Id.btnOne);
            btnOne.Text = _buttonOneText;
            // Each action runs before Dismiss. A null action leaves its button as a plain close.
            btnOne.Click += (sender, args) =>
            {
                _buttonOneAction?.Invoke();
                Dismiss();
            };

            var btnTwo = view.FindViewById<Button>(Resource.Id.btnTwo);
            btnTwo.Text = _buttonTwoText;
            btnTwo.Click += (sender, args) =>
            {
                _buttonTwoAction?.Invoke();
                Dismiss();
            };

            return view;
        }
    }
}
