/*
 * Lists addresses that come in two forms: Address model objects and ExpandoObject records read
 * dynamically through their addressLine1, addressLine2 and placeID members. Binding shows the two
 * trimmed address lines for either form. A click sends the Address object for a model item, or
 * only the place ID for an expando item, through the one two-argument callback. Any other item
 * type is left unbound and ignores clicks.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Adapters
{
    public class AddressListAdapter : RecyclerView.Adapter, ITouchHelperAdapter
    {
        /// <summary>
        /// Mixed-type list, so every use of an item has to test its type first.
        /// </summary>
        private readonly List<object> _addresses;
        private readonly Action<Address, string> _callbackAction;

        public AddressListAdapter(List<object> addresses, Action<Address, string> callbackAction)
        {
            _addresses = addresses;
            _callbackAction = callbackAction;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            AddressViewHolder baseHolder;
            if ((baseHolder = holder as AddressViewHolder) == null) return;

            object place = _addresses[position];

            switch (place)
            {
                case Address addressObj:
                    var baseAddressObj = addressObj;
                    // Lines are trimmed before display, and a null line gives null text.
                    baseHolder.LblAddressLine1.Text = baseAddressObj?.AddressLine1?.Trim();
                    baseHolder.LblAddressLine2.Text = baseAddressObj?.AddressLine2?.Trim();
                    break;

                case ExpandoObject eoAddressObj:
                    // The members are resolved at run time. An ExpandoObject that lacks one of
                    // these keys throws RuntimeBinderException rather than yielding null.
                    dynamic eoAddress = eoAddressObj;
                    baseHolder.LblAddressLine1.Text = eoAddress?.addressLine1?.Trim();
                    baseHolder.LblAddressLine2.Text = eoAddress?.addressLine2?.Trim();
                    break;
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.AddressItemLayout, parent, false);
            AddressViewHolder vh = new AddressViewHolder(view, OnClick);
            return vh;
        }

        public override int ItemCount => _addresses.Count;

        /// <summary>
        /// Returning the position gives each row its own view type, so holders are only reused at
        /// the same position.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return position;
        }

        private void OnClick(int position)
        {
            if (position == RecyclerView.NoPosition) return;
            object place = _addresses[position];

            switch (place)
            {
                case Address addressObj:
                    var baseAddressObj = addressObj;
                    // The callback gets exactly one non-null argument: the Address here, or the
                    // place ID string in the expando case below.
                    _callbackAction?.Invoke(baseAddressObj, null);
                    break;

                case ExpandoObject eoAddressObj:
                    dynamic eoAddress = eoAddressObj;
                    _callbackAction?.Invoke(null, eoAddress?.placeID);
                    break;
            }
        }

        /// <summary>
        /// Only redraws the row, so a swiped address returns to its place and stays in the list.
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

    public class AddressViewHolder : RecyclerView.ViewHolder
    {
        public TextView LblAddressLine1 { get; }
        public TextView LblAddressLine2 { get; }

        public AddressViewHolder(View itemView, Action<int> listener)
            : base(itemView)
        {
            LblAddressLine1 = itemView.FindViewById<TextView>(Resource.Id.lblAddressLine1);
            LblAddressLine2 = itemView.FindViewById<TextView>(Resource.Id.lblAddressLine2);
            // AdapterPosition is read at click time, so the current row is reported. It is -1 if
            // the holder has been detached, which OnClick ignores.
            itemView.Click += (s, e) => listener(AdapterPosition);

        }
    }
}
