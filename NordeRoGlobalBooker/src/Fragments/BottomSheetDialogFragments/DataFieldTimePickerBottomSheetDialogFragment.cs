/*
 * Lets the user pick a future date and time in a given time zone for a DataField. It writes the
 * formatted local result into that field's FieldContent and signals the caller through a
 * parameterless callback. The chosen instant is held in UTC in _selectedDateTime, starting at the
 * current time. The date and time buttons show it converted to _timeZone and open picker dialogs
 * that work in local time and convert back to UTC. Choosing a new day chains straight into the
 * time picker, and Cancel closes without touching the field.
 */
using System;
using NordeRo.GlobalBooker.Fragments.DialogFragments;
using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.Utils;
using Android.App;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;

namespace NordeRo.GlobalBooker.Fragments.BottomSheetDialogFragments
{
    public class DataFieldTimePickerBottomSheetDialogFragment : BottomSheetDialogFragment
    {
        private DateTime? _selectedDateTime;
        private BookingDateType _dateType;
        private readonly Action _callbackAction;
        private TextView _btnDateSelection;
        private TextView _btnTimeSelection;
        private readonly TimeZoneInfo _timeZone;
        private readonly DataField _dataField;

        public DataFieldTimePickerBottomSheetDialogFragment(TimeZoneInfo timeZone, DataField dataField, Action callbackAction)
        {
            _timeZone = timeZone;
            _dataField = dataField;
            _callbackAction = callbackAction;

            // Starts at now in UTC, so OnCreateView can read .Value and the labels show the
            // present moment.
            _selectedDateTime = DateTime.UtcNow;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.DataFieldTimePickupBottomSheetFragmentLayout, container, false);

            var lblTitle = view.FindViewById<TextView>(Resource.Id.lblTitle);
            lblTitle.Text = _dataField.Description;

            var btnCancel = view.FindViewById<Button>(Resource.Id.btnCancel);
            btnCancel.Click += (object sender, EventArgs args) =>
            {
                Dismiss();
            };

            var btnDone = view.FindViewById<Button>(Resource.Id.btnDone);
            btnDone.Click += (object sender, EventArgs args) =>
            {
                // A value that has fallen behind the clock, including the initial one after a
                // delay, is raised to the current time before formatting.
                if (_selectedDateTime == null || _selectedDateTime < DateTime.UtcNow)
                {
                    _selectedDateTime = DateTime.UtcNow;
                }
                var localFriendlyDateTime = Utils.Utils.Instance.FriendlyLocalRequestedDateTime(_timeZone, _selectedDateTime.Value);
                // The result is written into the passed DataField object itself. The callback
                // carries no value, so the caller reads the result from that field.
                _dataField.FieldContent = localFriendlyDateTime;
                _callbackAction?.Invoke();
                Dismiss();
            };

            _btnDateSelection = view.FindViewById<TextView>(Resource.Id.btnDateSelection);
            _btnDateSelection.Text = Utils.Utils.Instance.HomeScreenDate(_timeZone, _selectedDateTime.Value);
            _btnDateSelection.Click += (object sender, EventArgs args) =>
            {
                var localDateTime = Utils.Utils.Instance.GetLocalTime(_timeZone, _selectedDateTime.Value);
                DatePickerDialogFragment dialog = new DatePickerDialogFragment(localDateTime, null, (selectedDate) =>
                {
                    // Picking the same day does nothing: there is no state change and no time
                    // dialog.
                    if (selectedDate.Day != localDateTime.Day || selectedDate.Month != localDateTime.Month || selectedDate.Year != localDateTime.Year)
                    {
                        // For a local 14:30 on the 3rd and a pick of the 5th, this builds 14:30 on
                        // the 5th with no kind, which GetUtcTime then converts using _timeZone.
                        var localDateTimeSelected = new DateTime(
                            selectedDate.Year, selectedDate.Month, selectedDate.Day,
                            localDateTime.Hour, localDateTime.Minute, 0,DateTimeKind.Unspecified);
                        var utcTime = Utils.Utils.Instance.GetUtcTime(_timeZone, localDateTimeSelected);
                        // The whole converted UTC value is taken, so the local clock time is
                        // kept even when the zone offset differs on the new day.
                        _selectedDateTime = new DateTime(utcTime.Year,  utcTime.Month, utcTime.Day, utcTime.Hour, utcTime.Minute, 0, DateTimeKind.Utc);
                        // Activity is null once the fragment is detached. In that case the label
                        // is not refreshed, although _selectedDateTime has already changed.
                        Activity?.RunOnUiThread(() =>
                        {
                            _btnDateSelection.Text = Utils.Utils.Instance.HomeScreenDate(_timeZone, _selectedDateTime.Value);
                        });

                        var localSelectedDateTime = Utils.Utils.Instance.GetLocalTime(_timeZone, _selectedDateTime.Value);
                        var localNowDateTime = Utils.Utils.Instance.GetLocalTime(_timeZone, DateTime.UtcNow);

                        TimePickerDialogFragment timeDialog = new TimePickerDialogFragment(localSelectedDateTime, localNowDateTime, (selectedTime) =>
                        {
                            // The picked time replaces the whole stored instant after passing
                            // through GetUtcTime with the zone, just as the local value on the
                            // date path does.
                            _selectedDateTime = Utils.Utils.Instance.GetUtcTime(_timeZone, selectedTime);
                            Activity?.RunOnUiThread(() =>
                            {
                                _btnTimeSelection.Text = Utils.Utils.Instance.HomeScreenTime(_timeZone, _selectedDateTime.Value);
                            });
                        });

                        timeDialog.Show(FragmentManager, "Time Picker");
                    }
                });
                dialog.Show(FragmentManager, "Date Picker");
            };

            // This label is refreshed only by time picker callbacks. After a date change it keeps
            // its old text until the chained time dialog returns.
            _btnTimeSelection = view.FindViewById<TextView>(Resource.Id.btnTimeSelection);
            _btnTimeSelection.Text = Utils.Utils.Instance.HomeScreenTime(_timeZone, _selectedDateTime.Value);
            _btnTimeSelection.Click += (object sender, EventArgs args) =>
            {
                var localSelectedDateTime = Utils.Utils.Instance.GetLocalTime(_timeZone, _selectedDateTime.Value);
                var localNowDateTime = Utils.Utils.Instance.GetLocalTime(_timeZone, DateTime.UtcNow);

                TimePickerDialogFragment dialog = new TimePickerDialogFragment(localSelectedDateTime, localNowDateTime, (time) =>
                {
                    _selectedDateTime = Utils.Utils.Instance.GetUtcTime(_timeZone ,time);
                    Activity?.RunOnUiThread(() =>
                    {
                        _btnTimeSelection.Text = Utils.Utils.Instance.HomeScreenTime(_timeZone, _selectedDateTime.Value);
                    });
                });
                dialog.Show(FragmentManager, "Time Picker");
            };
            return view;
        }


        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var dialog = base.OnCreateDialog(savedInstanceState);
            dialog.SetCancelable(false);
            dialog.SetCanceledOnTouchOutside(false);
            return dialog;
        }
    }
}
