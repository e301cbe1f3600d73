/*
 * Shows a date picker in a dialog that back presses and outside taps cannot close, starting at a
 * given date and with an optional lower bound. The fragment registers itself as the picker's
 * change listener, so OnDateChanged keeps _selectedDate current while the user scrolls. OK passes
 * that value to the callback and closes the dialog, and Cancel closes it without calling back. The
 * initial date, bound and callback all come through the constructor.
 */
using System;

using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Widget;
using Android.Views;

namespace NordeRo.GlobalBooker.Fragments.DialogFragments {
    public class DatePickerDialogFragment : DialogFragment, DatePicker.IOnDateChangedListener {

        private DateTime _selectedDate;
        /// <summary>
        /// Lower bound handed straight to DatePicker.MinDate, which Android reads as milliseconds
        /// since the Unix epoch; null leaves the picker without a lower limit.
        /// </summary>
        private readonly long? _minDate;
        private readonly Action<DateTime> _onDoneAction;

        private DatePicker _datePicker;
        private Button _okButton;
        private Button _cancelButton;

        public DatePickerDialogFragment(DateTime selectedDate, long? minDate, Action<DateTime> onDoneAction) {
            _selectedDate = selectedDate;
            _minDate = minDate;
            _onDoneAction = onDoneAction;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            View v = inflater.Inflate(Resource.Layout.DatePickerDialogFragmentLayout, container, false);
            _datePicker = v.FindViewById<DatePicker>(Resource.Id.datePicker);
            _datePicker.Init(_selectedDate.Year, _selectedDate.Month, _selectedDate.Day, this);

            if (_minDate != null) {
                _datePicker.MinDate = _minDate.Value;
            }
            _datePicker.DateTime = _selectedDate;

            _okButton = v.FindViewById<Button>(Resource.Id.btnOk);
            _okButton.Click += (sender, args) => {
                _onDoneAction?.Invoke(_selectedDate);
                Dismiss();
            };

            _cancelButton = v.FindViewById<Button>(Resource.Id.btnCancel);
            _cancelButton.Click += (sender, args) => {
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

        public void OnDateChanged(DatePicker view, int year, int monthOfYear, int dayOfMonth) {
            // Android numbers months from zero, so a monthOfYear of 0 becomes month 1 here; the
            // three-argument constructor leaves the time at midnight.
            _selectedDate = new DateTime(year, monthOfYear + 1, dayOfMonth);
        }
    }
}
