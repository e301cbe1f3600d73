/*
 * Lists the DataField entries of a place. Boolean fields show as a title with a checkbox, and all
 * other fields show as a title with a text value. The field at each index picks both the layout in
 * OnCreateViewHolder and the views the holder looks up, and OnBindViewHolder fills those views
 * from the same field. Clicking any row hands its DataField to the supplied callback, and the
 * ITouchHelperAdapter methods only rebind rows.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Adapters
{
    public class PlaceDetailsListAdapter : RecyclerView.Adapter, ITouchHelperAdapter
    {
        private Action<DataField> _callbackAction;
        private IList<DataField> _dataFields;

        public PlaceDetailsListAdapter(IList<DataField> dataFields, Action<DataField> callbackAction)
        {
            _dataFields = dataFields;
            _callbackAction = callbackAction;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (!(holder is PlaceDetailsViewHolder viewHolder))
            {
                return;
            }

            var dataField = _dataFields[position];
            if (dataField.DataType == PlaceTagDataType.Boolean)
            {
                viewHolder.LblTitle.Text = dataField.Description;
                // The box is checked unless FieldContent equals the ❌ mark exactly under ordinal
                // comparison; any other text, and a null FieldContent, leaves it checked.
                viewHolder.ChkValue.Checked =
                    string.Compare(dataField.FieldContent, "❌", StringComparison.Ordinal) != 0;
            }
            else
            {
                // Mandatory fields show the required text as a hint, which the TextView displays
                // only while its value is empty; optional fields get an empty hint.
                viewHolder.LblDetails.Hint = dataField.IsMandatory ? Android.App.Application.Context.Resources.GetString(Resource.String.required) : "";
                viewHolder.LblTitle.Text = dataField.Description;
                viewHolder.LblDetails.Text = dataField.FieldContent;
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // viewType is the position (see GetItemViewType), so this is the field of the row
            // being created, and each holder keeps that field's layout.
            var dataField = _dataFields[viewType];

            View itemView = LayoutInflater.From(parent.Context).Inflate(
                dataField.DataType == PlaceTagDataType.Boolean
                    ? Resource.Layout.DataTypeCheckboxItemLayout
                    : Resource.Layout.DataTypeValueItemLayout
                , parent, false);
            PlaceDetailsViewHolder viewHolder = new PlaceDetailsViewHolder(itemView,dataField.DataType, OnClick);
            return viewHolder;
        }

        /// <summary>
        /// A null list and an empty list both give 0: for null, the lifted comparison null &gt; 0
        /// is false.
        /// </summary>
        public override int ItemCount => _dataFields?.Count > 0 ? _dataFields.Count : 0;

        public override int GetItemViewType(int position)
        {
            return position;
        }

        #region Event handlers

        /// <summary>
        /// Ignores a click during layout, when the position is -1 (NoPosition).
        /// </summary>
        void OnClick(int position)
        {
            if (position == RecyclerView.NoPosition)
            {
                return;
            }
            _callbackAction?.Invoke(_dataFields[position]);
        }

        #endregion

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

    public class PlaceDetailsViewHolder : RecyclerView.ViewHolder
    {
        public TextView LblTitle { get; }
        public TextView LblDetails { get; }
        public CheckBox ChkValue { get; }

        /// <summary>
        /// Boolean holders leave LblDetails null and the others leave ChkValue null, so binding has
        /// to apply the same DataType test to choose which views to fill.
        /// </summary>
        public PlaceDetailsViewHolder(View itemView, PlaceTagDataType dataType, Action<int> listener) : base(itemView)
        {
            if (dataType == PlaceTagDataType.Boolean)
            {
                LblTitle = itemView.FindViewById<TextView>(Resource.Id.lblTitle);
                ChkValue = itemView.FindViewById<CheckBox>(Resource.Id.chkValue);
            }
            else
            {
                LblTitle = itemView.FindViewById<TextView>(Resource.Id.lblTitle);
                LblDetails = itemView.FindViewById<TextView>(Resource.Id.lblDetails);
            }
            // Rows of both kinds are clickable, and AdapterPosition is read at click time.
            itemView.Click += (s, e) => listener(AdapterPosition);
        }
    }
}
