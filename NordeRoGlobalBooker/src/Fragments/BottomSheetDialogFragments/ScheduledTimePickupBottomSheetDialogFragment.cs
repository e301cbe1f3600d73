/*
 * Lets the user choose when a booking should run: now, or at a future date and time in a given
 * time zone. The instant is held in UTC in _scheduledDateTime. The date and time buttons show it
 * in _timeZone and open picker dialogs that work in local time, and picking a new day chains
 * straight into the time picker. The result goes back through the callback as either (null,
 * NextAvailable) or a UTC instant with BookingDateType.UTC. The sheet cannot be cancelled, so the
 * user must tap Now or Done.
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
    public class ScheduledTimePickupBottomSheetDialogFragment : BottomSheetDialogFragment
    {
        private DateTime? _scheduledDateTime;
        private BookingDateType _dateType;
        private readonly Action<DateTime?, BookingDateType> _callbackAction;
        private TextView _btnDateSelection;
        private TextView _btnTimeSelection;
        private readonly TimeZoneInfo _timeZone;

        public ScheduledTimePickupBottomSheetDialogFragment(TimeZoneInfo timeZone, DateTime? scheduledDateTime, BookingDateType dateType, Action<DateTime?, BookingDateType> callbackAction)
        {
            _timeZone = timeZone;
            // A null start is replaced by now, so every later .Value read has a value.
            _scheduledDateTime = scheduledDateTime ?? DateTime.UtcNow;
            _dateType = dateType;
            _callbackAction = callbackAction;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.ScheduledTimePickupBottomSheetFragmentLayout, container, false);

            var btnNow = view.FindViewById<Button>(Resource.Id.btnNow);
            btnNow.Click += (object sender, EventArgs args) =>
            {
                // Now discards any picked time and asks for the next available slot.
                _callbackAction?.Invoke(null, BookingDateType.NextAvailable);
                Dismiss();
            };

            var btnDone = view.FindViewById<Button>(Resource.Id.btnDone);
            btnDone.Click += (object sender, EventArgs args) =>
            {
                // A time behind the clock falls back to NextAvailable. A schedule of 09:00 UTC
                // confirmed at 09:05 UTC is sent as (null, NextAvailable), while one of 10:00 is
                // sent as is.
                if (_scheduledDateTime == null || _scheduledDateTime < DateTime.UtcNow)
                {
                    _callbackAction?.Invoke(null, BookingDateType.NextAvailable);                    
                }
                else
                {
                    _callbackAction?.Invoke(_scheduledDateTime, BookingDateType.UTC);
                }
                Dismiss();
            };

            _btnDateSelection = view.FindViewById<TextView>(Resource.Id.btnDateSelection);
            _btnDateSelection.Text = Utils.Utils.Instance.HomeScreenDate(_timeZone, _scheduledDateTime.Value);
            _btnDateSelection.Click += (object sender, EventArgs args) =>
            {
                var localDateTime = Utils.Utils.Instance.GetLocalTime(_timeZone, _scheduledDateTime.Value);
                // This is the current instant in milliseconds since the Unix epoch, given as the
                // date dialog's second argument. The DataField sheet passes null in that position.
                var now = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds; ;
                DatePickerDialogFragment dialog = new DatePickerDialogFragment(localDateTime, now, (selectedDate) =>
                {
                    // Re-selecting the same local day is ignored and opens no time dialog.
                    if (selectedDate.Day != localDateTime.Day || selectedDate.Month != localDateTime.Month || selectedDate.Year != localDateTime.Year)
                    {
                        // The new day is combined with the old local hour and minute, then
                        // converted to UTC.
                        var localDateTimeSelected = new DateTime(
                            selectedDate.Year, selectedDate.Month, selectedDate.Day,
                            localDateTime.Hour, localDateTime.Minute, 0, DateTimeKind.Unspecified);
                        var utcTime = Utils.Utils.Instance.GetUtcTime(_timeZone, localDateTimeSelected);
                        // The whole converted UTC time is kept, so the local hour and minute stay
                        // the same across an offset change.
                        _scheduledDateTime = utcTime;
                        // With Activity null after detach, the label stays stale while
                        // _scheduledDateTime is already updated.
                        Activity?.RunOnUiThread(() =>
                        {
                            _btnDateSelection.Text = Utils.Utils.Instance.HomeScreenDate(_timeZone, _scheduledDateTime.Value);
                        });

                        var localSelectedDateTime = Utils.Utils.Instance.GetLocalTime(_timeZone, _scheduledDateTime.Value);
                        var localNowDateTime = Utils.Utils.Instance.GetLocalTime(_timeZone, DateTime.UtcNow);

                        // The dialog gets the newly chosen instant and the present moment, both
                        // converted into _timeZone local time.
                        TimePickerDialogFragment timeDialog = new TimePickerDialogFragment(localSelectedDateTime, localNowDateTime, (selectedTime) =>
                        {
                            // The picked local time is converted back with GetUtcTime and replaces
                            // the whole stored instant, date included.
                            _scheduledDateTime = Utils.Utils.Instance.GetUtcTime(_timeZone, selectedTime);
                            Activity?.RunOnUiThread(() =>
                            {
                                _btnTimeSelection.Text = Utils.Utils.Instance.HomeScreenTime(_timeZone, _scheduledDateTime.Value);
                            });
                        });

                        timeDialog.Show(FragmentManager, "Time Picker");
                    }
                });
                dialog.Show(FragmentManager, "Date Picker");
            };

            // This label changes only through time picker callbacks. After a date pick, it updates
            // once the chained time dialog returns.
            _btnTimeSelection = view.FindViewById<TextView>(Resource.Id.btnTimeSelection);
            _btnTimeSelection.Text = Utils.Utils.Instance.HomeScreenTime(_timeZone, _scheduledDateTime.Value);
            _btnTimeSelection.Click += (object sender, EventArgs args) =>
            {
                var localSelectedDateTime = Utils.Utils.Instance.GetLocalTime(_timeZone, _scheduledDateTime.Value);
                var localNowDateTime = Utils.Utils.Instance.GetLocalTime(_timeZone, DateTime.UtcNow);

                TimePickerDialogFragment dialog = new TimePickerDialogFragment(localSelectedDateTime, localNowDateTime, (time) =>
                {
                    _scheduledDateTime = Utils.Utils.Instance.GetUtcTime(_timeZone, time);
                    Activity?.RunOnUiThread(() =>
                    {
                        _btnTimeSelection.Text = Utils.Utils.Instance.HomeScreenTime(_timeZone, _scheduledDateTime.Value);
                    });
                });
                dialog.Show(FragmentManager, "Time Picker");
            };
            return view;
        }


        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var dialog = base.OnCreateDialog(savedInstanceState);
            // Not cancelable, so back presses and outside taps cannot close the sheet without a
            // callback.
            dialog.SetCancelable(false);
            dialog.SetCanceledOnTouchOutside(false);
            return dialog;
        }
    }
}
