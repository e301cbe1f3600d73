/*
 * Picks a time of day in 24-hour form for the date held in _localTime, and refuses times earlier
 * than _minTime when that date is not after the minimum's day. The TimeChanged handler snaps the
 * picker back when a too-early value is chosen, then rebuilds _localTime from the picker's hour
 * and minute. OK passes that value to the callback, and Cancel closes without calling it.
 */
using System;

using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

namespace NordeRo.GlobalBooker.Fragments.DialogFragments {
    public class TimePickerDialogFragment : DialogFragment {
        private DateTime _localTime;
        private readonly DateTime _minTime;
        private readonly Action<DateTime> _onDoneAction;

        private TimePicker _timePicker;
        private Button _okButton;
        private Button _cancelButton;

        public TimePickerDialogFragment(DateTime localTime, DateTime minTime, Action<DateTime> onDoneAction) {
            _localTime = localTime;
            _minTime = minTime;
            _onDoneAction = onDoneAction;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            View v = inflater.Inflate(Resource.Layout.TimePickerDialogFragmentLayout, container, false);

            _timePicker = v.FindViewById<TimePicker>(Resource.Id.timePicker);
            _timePicker.SetIs24HourView((Java.Lang.Boolean)true);
            _timePicker.Hour = _localTime.Hour;
            _timePicker.Minute = _localTime.Minute;
            _timePicker.TimeChanged += (sender, args) => {
                // The bound applies only when both values fall in the same year and the date is on
                // or before the minimum's day; on a later day, or in a different year, any time is
                // accepted.
                if (_localTime.Year == _minTime.Year) {
                    if (_localTime.DayOfYear <= _minTime.DayOfYear) {
                        // An hour before the minimum restores the whole previous time: with a
                        // minimum of 14:30 and a previous time of 15:05, choosing 13:45 puts 15:05
                        // back.
                        if (args.HourOfDay < _minTime.Hour) {
                            _timePicker.Hour = _localTime.Hour;
                            _timePicker.Minute = _localTime.Minute;
                        } else if (args.HourOfDay == _minTime.Hour) {
                            if (args.Minute < _minTime.Minute) {
                                // When the minimum hour is chosen, a minute below the minimum
                                // restores the previous minute, or the minimum minute if the
                                // previous one is also below it. For example, with a minimum of
                                // 14:30, choosing 14:10 reverts to the earlier minute.
                                _timePicker.Minute = Math.Max(_localTime.Minute, _minTime.Minute);
                            }
                        }
                    }
                }
                // Keeps the date part, takes whatever the picker holds after any correction, and
                // sets seconds to zero.
                _localTime = new DateTime(_localTime.Year, _localTime.Month, _localTime.Day, _timePicker.Hour, _timePicker.Minute, 0);
            };

            _okButton = v.FindViewById<Button>(Resource.Id.btnOk);
            _okButton.Click += (sender, args) => {
                _onDoneAction?.Invoke(_localTime);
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
    }
}
