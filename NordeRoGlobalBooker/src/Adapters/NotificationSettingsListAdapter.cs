/*
 * Lists notification settings in a RecyclerView. Each entry of the supplied
 * NotificationSettingsType list is either a section header or a row with a title and a checkbox.
 * OnCreateViewHolder picks the layout from the setting at the view-type index, the holder looks up
 * only the views that layout has, and OnBindViewHolder fills them. Checkbox states are not stored
 * here: each bind asks the SettingsFragment returned by the supplied function whether that setting
 * is enabled. Clicking a non-header row passes its setting type to the callback action, and the
 * ITouchHelperAdapter methods only rebind rows.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using NordeRo.GlobalBooker.Fragments;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Adapters
{
    public class NotificationSettingsListAdapter : RecyclerView.Adapter, ITouchHelperAdapter
    {
        /// <summary>
        /// Fixes the row order and content; ItemCount, holder creation, binding and clicks all
        /// index into it by position.
        /// </summary>
        private readonly List<NotificationSettingsType> _settings;
        /// <summary>
        /// Invoked on every bind, headers included, so the fragment must be obtainable whenever
        /// rows are bound.
        /// </summary>
        private readonly Func<SettingsFragment> _callbackFunc;
        private readonly Action<NotificationSettingsType> _callbackAction;

        public NotificationSettingsListAdapter(List<NotificationSettingsType> settings, Func<SettingsFragment> callbackFunc, Action<NotificationSettingsType> callbackAction)
        {
            _settings = settings;
            _callbackFunc = callbackFunc;
            _callbackAction = callbackAction;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (!(holder is NotificationSettingsViewHolder viewHolder))
            {
                return;
            }

            var settingType = _settings[position];
            var settingsFragment = _callbackFunc.Invoke();
            // Header cases set only LblHeader and item cases set only LblTitle and ChkSettings,
            // matching the views the holder looked up. A type not listed here leaves the holder as
            // it was.
            switch (settingType)
            {
                case NotificationSettingsType.OnApproachHeader:
                    viewHolder.LblHeader.Text =
                        Android.App.Application.Context.Resources.GetString(Resource.String.on_approach_notifications);
                    break;
                case NotificationSettingsType.EmailOnApproach:
                    viewHolder.LblTitle.Text =
                        Android.App.Application.Context.Resources.GetString(Resource.String.email_on_approach);
                    // The adapter sets the checkbox only here, from the fragment's state at bind
                    // time, so a rebind overwrites whatever the box showed before.
                    viewHolder.ChkSettings.Checked = settingsFragment.IsNotificationEnabled(settingType);
                    break;
                case NotificationSettingsType.MessageOnApproach:
                    viewHolder.LblTitle.Text =
                        Android.App.Application.Context.Resources.GetString(Resource.String.sms_on_approach);
                    viewHolder.ChkSettings.Checked = settingsFragment.IsNotificationEnabled(settingType);
                    break;
                case NotificationSettingsType.SoundNotificationHeader:
                    viewHolder.LblHeader.Text =
                        Android.App.Application.Context.Resources.GetString(Resource.String.sound_notifications);
                    break;
                case NotificationSettingsType.BookingAccept:
                    viewHolder.LblTitle.Text =
                        Android.App.Application.Context.Resources.GetString(Resource.String.booking_accept);
                    viewHolder.ChkSettings.Checked = settingsFragment.IsNotificationEnabled(settingType);
                    break;
                case NotificationSettingsType.CarOnApproach:
                    viewHolder.LblTitle.Text =
                        Android.App.Application.Context.Resources.GetString(Resource.String.car_on_approach);
                    viewHolder.ChkSettings.Checked = settingsFragment.IsNotificationEnabled(settingType);
                    break;
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // viewType equals the position (see GetItemViewType), so this reads the setting of the
            // row being created. For example, if index 0 holds OnApproachHeader, view type 0
            // always gets the header layout.
            var settingType = _settings[viewType];

            if (settingType == NotificationSettingsType.OnApproachHeader ||
                settingType == NotificationSettingsType.SoundNotificationHeader)
            {
                View headerLayout = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.HeaderItemLayout, parent, false);
                var headerViewHolder = new NotificationSettingsViewHolder(headerLayout, settingType, OnClick);
                return headerViewHolder;
            }

            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.NotificationItemLayout, parent, false);
            NotificationSettingsViewHolder viewHolder = new NotificationSettingsViewHolder(itemView, settingType, OnClick);
            return viewHolder;
        }

        public override int ItemCount => _settings.Count;

        /// <summary>
        /// One view type per position keeps each holder tied to one setting. If the list changed so
        /// that a header and an item swapped indexes, a pooled holder of the old kind would be
        /// bound to views it never looked up.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return position;
        }

        void OnClick(int position)
        {
            // Ignores clicks while the row has no adapter position, before indexing into
            // _settings.
            if (position == RecyclerView.NoPosition) return;
            var item = _settings[position];
            _callbackAction?.Invoke(item);
        }

        /// <summary>
        /// Both touch-helper callbacks only rebind the row; _settings is not changed.
        /// </summary>
        public void OnItemDismiss(int position)
        {
            NotifyItemChanged(position);
        }

        public void OnItemUndo(int position)
        {
            NotifyItemChanged(position);
        }

        public void UndoItems()
        {
            NotifyDataSetChanged();
        }
    }

    public class NotificationSettingsViewHolder : RecyclerView.ViewHolder
    {
        public TextView LblHeader { get; }
        public TextView LblTitle { get; }
        public CheckBox ChkSettings { get; }

        public NotificationSettingsViewHolder(View itemView, NotificationSettingsType settingType, Action<int> listener) : base(itemView)
        {
            // Header holders get no click handler, so headers never reach OnClick, and their
            // LblTitle and ChkSettings stay null.
            if (settingType == NotificationSettingsType.OnApproachHeader ||
                settingType == NotificationSettingsType.SoundNotificationHeader)
            {
                LblHeader = itemView.FindViewById<TextView>(Resource.Id.lblHeader);
            }
            else
            {
                LblTitle = itemView.FindViewById<TextView>(Resource.Id.lblTitle);
                ChkSettings = itemView.FindViewById<CheckBox>(Resource.Id.chkSettings);
                itemView.Click += (s, e) => listener(AdapterPosition);
            }
        }
    }
}
