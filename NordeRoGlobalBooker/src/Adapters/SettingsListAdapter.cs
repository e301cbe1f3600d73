/*
 * Binds a list of setting types to RecyclerView rows, one row per entry, and reports the tapped
 * row's setting type back through a callback. Each bind asks a settings fragment, fetched anew
 * through a function, for the current value, and draws a matching 25 by 25 icon. Because the view
 * type equals the position, row creation can look up the setting type directly and choose between
 * the card layout and the general layout. Touch-helper callbacks only ask the RecyclerView to
 * rebind rows, which redraws them from the fragment's current state.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Models;
using NordeRo.GlobalBooker.Fragments;
using NordeRo.GlobalBooker.CustomControl;

namespace NordeRo.GlobalBooker.Adapters
{
    /// <summary>
    /// Shows one row per entry in _settings, in list order; the fragment supplies current defaults
    /// for home or non-home settings.
    /// </summary>
    public class SettingsListAdapter: RecyclerView.Adapter, ITouchHelperAdapter
    {
        /// <summary>
        /// Held by reference, so the caller's list is the adapter's list. Bind, create and click
        /// all index it by position, so any change to it needs a matching Notify call, or positions
        /// will point at the wrong setting.
        /// </summary>
        private readonly List<SettingType> _settings;
        /// <summary>
        /// Fixed at construction and passed unchanged to every fragment query.
        /// </summary>
        private readonly bool _isHomeSettings;
        /// <summary>
        /// The fragment is fetched again on every bind, so rows reflect its state at bind time; a
        /// null result is tolerated only in some branches.
        /// </summary>
        private readonly Func<SettingsFragment> _callbackFunc;
        /// <summary>
        /// Receives the SettingType of the tapped row; it may be null, since it is invoked with ?.
        /// </summary>
        private readonly Action<SettingType> _callbackAction;


        public SettingsListAdapter(List<SettingType> settings, bool isHomeSettings, Func<SettingsFragment> callbackFunc, Action<SettingType> callbackAction)
        {
            _settings = settings;            
            _isHomeSettings = isHomeSettings;
            _callbackFunc = callbackFunc;
            _callbackAction = callbackAction;
        }
        
        public override void OnBindViewHolder (RecyclerView.ViewHolder holder, int position)
        {
            if (!(holder is SettingsViewHolder viewHolder))
            {
                return;
            }

            // Binding happens on every rebind, so each branch sets every view it owns to avoid
            // stale values from an earlier bind.
            var item = _settings[position];
            // The function itself is invoked without a null check, so it must be set; only its
            // result may be null.
            var settingsFragment = this._callbackFunc.Invoke();
            switch (item) 
            {
                case SettingType.Payment:
                    var paymentMethod = settingsFragment?.DefaultPaymentMethod(_isHomeSettings);
                    // paymentMethod.Value is read before the null check below, so a null payment
                    // method throws here.
                    viewHolder.LblDetail.Text = settingsFragment?.PaymentMethodDescription(_isHomeSettings, paymentMethod.Value);
                    if (paymentMethod != null)
                    {
                        switch (paymentMethod.Value)
                        {
                            // None leaves the title and icon as the layout or an earlier bind left
                            // them.
                            case BookingPaymentMethod.None:
                                break;
                            case BookingPaymentMethod.Cash:
                                // Each bind builds a new bitmap and reads both fill colours
                                // through Application.Context rather than the parent view's
                                // context.
                                var cashBitmap = AppStyle.ImageOfPaymentSettingsCashIcon(new RectF(0, 0, 25, 25), Android.Support.V4.Content.ContextCompat.GetColor(Application.Context, Resource.Color.iconFillColor), Android.Support.V4.Content.ContextCompat.GetColor(Application.Context, Resource.Color.iconInnerFillColor));
                                // All four non-None payment methods share the same title string
                                // and differ only in their icon.
                                viewHolder.LblTitle.Text = Application.Context.Resources.GetString(Resource.String.payment);
                                viewHolder.SettingImage.SetImageBitmap(cashBitmap);
                                break;
                            case BookingPaymentMethod.Account:
                                var accountBitmap = AppStyle.ImageOfPaymentSettingsAccountIcon(new RectF(0, 0, 25, 25), Android.Support.V4.Content.ContextCompat.GetColor(Application.Context, Resource.Color.iconFillColor), Android.Support.V4.Content.ContextCompat.GetColor(Application.Context, Resource.Color.iconInnerFillColor));
                                viewHolder.LblTitle.Text = Application.Context.Resources.GetString(Resource.String.payment);
                                viewHolder.SettingImage.SetImageBitmap(accountBitmap);
                                break;
                            case BookingPaymentMethod.Card:
                                var cardaBitmap = AppStyle.ImageOfPaymentSettingsCardIcon(new RectF(0, 0, 25, 25), Android.Support.V4.Content.ContextCompat.GetColor(Application.Context, Resource.Color.iconFillColor), Android.Support.V4.Content.ContextCompat.GetColor(Application.Context, Resource.Color.iconInnerFillColor));
                                viewHolder.LblTitle.Text = Application.Context.Resources.GetString(Resource.String.payment);
                                viewHolder.SettingImage.SetImageBitmap(cardaBitmap);
                                break;
                            // Other reuses the cash icon.
                            case BookingPaymentMethod.Other:
                                var otherBitmap = AppStyle.ImageOfPaymentSettingsCashIcon(new RectF(0, 0, 25, 25), Android.Support.V4.Content.ContextCompat.GetColor(Application.Context, Resource.Color.iconFillColor), Android.Support.V4.Content.ContextCompat.GetColor(Application.Context, Resource.Color.iconInnerFillColor));
                                viewHolder.LblTitle.Text = Application.Context.Resources.GetString(Resource.String.payment);
                                viewHolder.SettingImage.SetImageBitmap(otherBitmap);
                                break;
                        }
                    }
                    break;
                case SettingType.CarType:
                    // Unlike the payment branch, these calls assume a non-null fragment.
                    var fleet = settingsFragment.DefaultFleet(_isHomeSettings);
                    var carType = settingsFragment.DefaultCarType(fleet, _isHomeSettings);
                    var carTypeBitmap = AppStyle.ImageOfCartypeSettingsIcon(new RectF(0, 0, 25, 25), Android.Support.V4.Content.ContextCompat.GetColor(Application.Context, Resource.Color.iconFillColor), Android.Support.V4.Content.ContextCompat.GetColor(Application.Context, Resource.Color.iconInnerFillColor));
                    viewHolder.LblTitle.Text = Application.Context.Resources.GetString(Resource.String.car_type);
                    // A missing or blank car type name shows the "any" string.
                    viewHolder.LblDetail.Text = string.IsNullOrWhiteSpace(carType?.Name)? Application.Context.Resources.GetString(Resource.String.any): carType.Name;
                    viewHolder.SettingImage.SetImageBitmap(carTypeBitmap);
                    break;
                case SettingType.Tip:
                    // Like the car type branch, DefaultTip is called directly on the fragment, so
                    // a null fragment is not allowed for tip rows.
                    var tipInfo = settingsFragment.DefaultTip(_isHomeSettings);
                    var tipBitmap = AppStyle.ImageOfTipSettingsIcon(new RectF(0, 0, 25, 25), Android.Support.V4.Content.ContextCompat.GetColor(Application.Context, Resource.Color.iconFillColor), Android.Support.V4.Content.ContextCompat.GetColor(Application.Context, Resource.Color.iconInnerFillColor));
                    viewHolder.LblTitle.Text = Application.Context.Resources.GetString(Resource.String.tip);
                    // A missing or blank tip name shows the "none" string.
                    viewHolder.LblDetail.Text = string.IsNullOrWhiteSpace(tipInfo?.Name)? Application.Context.Resources.GetString(Resource.String.none): tipInfo.Name;
                    viewHolder.SettingImage.SetImageBitmap(tipBitmap);
                    break;
                case SettingType.PreferredDriver:
                    var driverBitmap = AppStyle.ImageOfDriverSettingIcon(new RectF(0, 0, 25, 25), Android.Support.V4.Content.ContextCompat.GetColor(Application.Context, Resource.Color.iconFillColor), Android.Support.V4.Content.ContextCompat.GetColor(Application.Context, Resource.Color.iconInnerFillColor));
                    viewHolder.LblTitle.Text = Application.Context.Resources.GetString(Resource.String.driver);
                    // With a null fragment, null is passed to the detail label instead of a
                    // placeholder string like "any" or "none".
                    viewHolder.LblDetail.Text = settingsFragment?.PreferredDriver(_isHomeSettings);
                    viewHolder.SettingImage.SetImageBitmap(driverBitmap);
                    break;
                case SettingType.Account:
                    var accountBitmapIcon = AppStyle.ImageOfPaymentSettingsAccountIcon(new RectF(0, 0, 25, 25), Android.Support.V4.Content.ContextCompat.GetColor(Application.Context, Resource.Color.iconFillColor), Android.Support.V4.Content.ContextCompat.GetColor(Application.Context, Resource.Color.iconInnerFillColor));
                    viewHolder.LblTitle.Text = Application.Context.Resources.GetString(Resource.String.account);
                    viewHolder.LblDetail.Text = settingsFragment?.AccountDetails(_isHomeSettings);
                    viewHolder.SettingImage.SetImageBitmap(accountBitmapIcon);
                    break;
                // Card rows have no detail label, so only the title and icon are set.
                case SettingType.Card:
                    var cardaBitmaIcon = AppStyle.ImageOfPaymentSettingsCardIcon(new RectF(0, 0, 25, 25), Android.Support.V4.Content.ContextCompat.GetColor(Application.Context, Resource.Color.iconFillColor), Android.Support.V4.Content.ContextCompat.GetColor(Application.Context, Resource.Color.iconInnerFillColor));
                    // The card title comes from the fragment rather than a resource string, and
                    // LblDetail is never touched here.
                    viewHolder.LblTitle.Text = settingsFragment?.CardTitle(_isHomeSettings);
                    viewHolder.SettingImage.SetImageBitmap(cardaBitmaIcon);
                    // There is no default case, so a setting type not listed here leaves the
                    // holder's views as an earlier bind or the layout left them.
                    break;
            }
        }

        /// <summary>
        /// viewType equals position, so _settings[viewType] is the setting for this row.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder (ViewGroup parent, int viewType)
        {
            // This relies on GetItemViewType returning the position; if that changed, viewType
            // could fall outside _settings or point at a different setting.
            var settingType = _settings[viewType];
            // Card rows use a separate layout with no arrow and no value label.
            if(settingType == SettingType.Card)
            {
                // The view is inflated with attachToRoot false because the RecyclerView attaches
                // item views itself.
                var itemViewWithNoArrow = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.CardSettingsItemLayout, parent, false);
                
                var viewHolderWithNoArrow = new SettingsViewHolder (itemViewWithNoArrow, settingType, OnClick);
                return viewHolderWithNoArrow;
            }

            // Every setting type except Card uses this layout.
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.SettingsItemLayout, parent, false);
            
            var viewHolder = new SettingsViewHolder (itemView, settingType, OnClick);
            return viewHolder;
        }

        public override int ItemCount
        {
            get
            {
                // Read live from the shared list, so a change to the list shows up only after a
                // Notify call.
                return _settings.Count;
            }
        }

        /// <summary>
        /// One view type per position lets OnCreateViewHolder find the setting type from the view
        /// type alone.
        /// </summary>
        public override int GetItemViewType(int position)
        {
          // The number of view types therefore equals the number of settings, for example 6 types
          // for a 6-entry list, and holders are never recycled across positions.
          return position;
        }

        private void OnClick(int position)
        {           
            // A holder that is not laid out reports NoPosition (-1), and _settings[-1] would
            // throw, so such clicks are dropped.
            if (position == RecyclerView.NoPosition) return;
            // The position is the one the holder passes at click time, so it indexes the list as
            // it is when the tap happens.
            var item = _settings[position];
            _callbackAction?.Invoke(item);
        }
        #region ITouchHelperAdapter implementation
        /// <summary>
        /// Swipe actions only redraw the row; no setting is removed.
        /// </summary>
        public void OnItemDismiss (int position)
        {
            // The rebind fetches the fragment again and redraws the row, so a swiped row returns
            // to its full state.
            NotifyItemChanged (position);
        }

        public void OnItemUndo (int position)
        {
            // Same effect as dismiss: the row is only redrawn.
            NotifyItemChanged (position);
        }

        public void UndoItems ()
        {
            // Rebinds every row, calling the fragment function once per visible row.
            NotifyDataSetChanged ();
        }
        #endregion
    }
}
