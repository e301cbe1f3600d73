/*
 * Shows a fixed list of account fields, one row per AccountItemType. Each row gets its title,
 * input type and styling from its type, and its value text from the AccountFragment that the
 * supplied function returns at bind time. Tapping a row passes that row's AccountItemType to the
 * click callback. The swipe hooks from ITouchHelperAdapter only rebind rows and never remove items
 * from the list.
 */
using System;
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using NordeRo.GlobalBooker.Models;
using Android.Graphics;
using Android.Text;
using NordeRo.GlobalBooker.Fragments;
using NordeRo.GlobalBooker.Interfaces;

namespace NordeRo.GlobalBooker.Adapters
{
    /// <summary>
    /// The adapter holds the caller's list rather than a copy, so a change the caller makes to that
    /// list is seen on the next bind or notify.
    /// </summary>
    public class AccountDetailsListAdapter : RecyclerView.Adapter, ITouchHelperAdapter
    {
        private readonly List<AccountItemType> _accountItems;
        private readonly Func<AccountFragment> _callbackFunc;
        private readonly Action<AccountItemType> _callbackAction;

        public AccountDetailsListAdapter(List<AccountItemType> accountItems, Func<AccountFragment> callbackFunc, Action<AccountItemType> callbackAction)
        {
            _accountItems = accountItems;
            _callbackFunc = callbackFunc;
            _callbackAction = callbackAction;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            AccountDetailViewHolder baseHolder;
            if ((baseHolder = holder as AccountDetailViewHolder) == null) return;
            AccountItemType accountItemType = _accountItems[position];
            // The fragment is fetched again on every bind instead of being stored, so each bind
            // reads the fragment's current value for the field.
            AccountFragment frag = _callbackFunc.Invoke();

            baseHolder.LblDetail.Text = frag.ItemDescription(accountItemType);
            // Every position has its own view type, so a holder is only reused at the same
            // position. That is why the bold typeface set for the PIN rows never needs to be reset
            // for the other rows.
            switch (accountItemType)
            {
                case AccountItemType.AccountNumber:
                    baseHolder.LblDetail.InputType = InputTypes.ClassText;
                    baseHolder.LblTitle.Text = Android.App.Application.Context.Resources.GetString(Resource.String.account_num);
                    break;
                case AccountItemType.AccountPin:
                    // Number input with the password variation, which masks the PIN characters.
                    baseHolder.LblDetail.InputType = InputTypes.ClassNumber | InputTypes.NumberVariationPassword;
                    baseHolder.LblDetail.SetTypeface(null, TypefaceStyle.Bold);
                    baseHolder.LblTitle.Text = Android.App.Application.Context.Resources.GetString(Resource.String.pin);
                    break;
                case AccountItemType.UserNumber:
                    baseHolder.LblDetail.InputType = InputTypes.ClassNumber;
                    baseHolder.LblTitle.Text = Android.App.Application.Context.Resources.GetString(Resource.String.user_num);
                    break;
                case AccountItemType.UserPin:
                    baseHolder.LblDetail.InputType = InputTypes.ClassNumber | InputTypes.NumberVariationPassword;
                    baseHolder.LblDetail.SetTypeface(null, TypefaceStyle.Bold);
                    baseHolder.LblTitle.Text = Android.App.Application.Context.Resources.GetString(Resource.String.user_pin);
                    break;
                case AccountItemType.CostCentre:
                    baseHolder.LblDetail.InputType = InputTypes.ClassText;
                    baseHolder.LblTitle.Text = Android.App.Application.Context.Resources.GetString(Resource.String.cost_centre);
                    break;
            }
        }

        /// <summary>
        /// Here viewType is the row position (see GetItemViewType), so it indexes straight into the
        /// item list. For example, viewType 2 reads _accountItems[2].
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            AccountItemType type = _accountItems[viewType];
            View view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.AccountsItemLayout, parent, false);
            AccountDetailViewHolder vh = new AccountDetailViewHolder(view, type, OnClick);
            
            return vh;
        }

        public override int ItemCount => _accountItems.Count;

        /// <summary>
        /// Returning the position makes every row its own view type, which links OnCreateViewHolder
        /// to the item at that index.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return position;
        }

        private void OnClick(int position)
        {
            if (position == RecyclerView.NoPosition) return;
            AccountItemType type = _accountItems[position];
            _callbackAction?.Invoke(type);
        }

        /// <summary>
        /// The row is only redrawn at its place and the list is left unchanged, so a swiped row
        /// springs back.
        /// </summary>
        public void OnItemDismiss(int position)
        {
            NotifyItemChanged(position);
        }

        public void OnItemUndo(int position)
        {
            NotifyItemChanged(position);
        }
        /// <summary>
        /// Rebinds every row, which restores any rows left in a swiped state.
        /// </summary>
        public void UndoItems()
        {
            NotifyDataSetChanged();
        }
    }

    /// <summary>
    /// Finds the title and value views and fills the value field's hint text and hint colour from
    /// resources.
    /// </summary>
    public class AccountDetailViewHolder : RecyclerView.ViewHolder
    {
        public TextView LblTitle { get; }
        public TextView LblDetail { get; }

        public AccountDetailViewHolder(View itemView, AccountItemType itemType, Action<int> listener)
            : base(itemView)
        {
            LblTitle = itemView.FindViewById<TextView>(Resource.Id.txtTitle);
            LblDetail = itemView.FindViewById<TextView>(Resource.Id.txtValue);
            LblDetail.Hint = Android.App.Application.Context.Resources.GetString(Resource.String.required);
            LblDetail.SetHintTextColor(Color.ParseColor(Android.App.Application.Context.Resources.GetString(Resource.String.requiredTextColor)));

            // The position is read at click time. A detached holder reports -1, which OnClick
            // ignores.
            ItemView.Click += (sender, args) => listener(AdapterPosition);
        }
    }
}
