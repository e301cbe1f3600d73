/*
 * Drives a RecyclerView of promotion choices laid out in fixed slots: row 0 holds an editable
 * free-form code, rows 1 and 2 a credit status header and row, row 3 a current promotions header,
 * then one row per current promo code, a header for the customer's own codes, and one row per
 * customer code. Every row gets its position as its view type, so OnCreateViewHolder,
 * OnBindViewHolder, OnClick and GetItem all map a position to its slot by comparing it with the
 * same index fields. Taps come back through OnClick, which updates SelectedPromocode, raises
 * CurrentPromoCodeChanged and rebinds all rows so checkmarks follow the selection. ItemCount
 * reports 0 until UpdateDataSet has run.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Adapters
{
    public class PromoCodesListAdapter : RecyclerView.Adapter, ITouchHelperAdapter
    {
        #region fields
        private List<CustomerPromocode> _customerPromoCodes;
        private List<CurrentPromoCode> _currentPromoCodes;
        private CustomerPromocode _freeformPromocode;
        /// <summary>
        /// Position of the customer codes header: four fixed rows plus one per current code, so
        /// with 2 current codes it is 6 and customer codes start at 7.
        /// </summary>
        private int _customerPromotionsHeaderIndex;
        private readonly int _creditStatusHeaderIndex = 1;
        private readonly int _creditStatusIndex = 2;
        private readonly int _currentPromotionsHeaderIndex = 3;
        /// <summary>
        /// Never assigned in this class, so it keeps 0 and the free-form row is the first position.
        /// </summary>
        private int _freeformPromotionIndex;
        private PromocodeViewHolder _freeFormPromocodeViewHolder;
        /// <summary>
        /// OnClick sets this to the free-form object, a CurrentPromoCode or a CustomerPromocode;
        /// binding checks list rows by matching Identifier and the free-form row by reference.
        /// </summary>
        public object SelectedPromocode;
        private readonly AppCompatActivity _activity;
        private bool _dataUpdated;
        /// <summary>
        /// True after the free-form row was tapped and until another row is tapped, so a repeat tap
        /// on it returns without raising the event or rebinding.
        /// </summary>
        private bool _isFreeFormPromocode;
        #endregion
        #region events
        /// <summary>
        /// Both events are raised with a null sender; CurrentPromoCodeChanged carries the new
        /// SelectedPromocode.
        /// </summary>
        public event EventHandler<object> CurrentPromoCodeChanged;
        public event EventHandler<string> PaybackCreditStatusClick;
        #endregion

        #region constructors

        /// <summary>
        /// Stores the data but leaves _dataUpdated false, so the list shows no rows until
        /// UpdateDataSet runs; a null currentPromoCodes throws when its Count is read.
        /// </summary>
        public PromoCodesListAdapter(
            CustomerPromocode freeformPromocode,
            List<CurrentPromoCode> currentPromoCodes,
            List<CustomerPromocode> customerPromocodes,
            object selectedPromocode,
            AppCompatActivity activity)
        {
            _freeformPromocode = freeformPromocode;
            _currentPromoCodes = currentPromoCodes;
            _customerPromoCodes = customerPromocodes;
            SelectedPromocode = selectedPromocode;
            _activity = activity;
            _customerPromotionsHeaderIndex = _currentPromoCodes.Count + 4;
        }


        /// <summary>
        /// Sets _dataUpdated so ItemCount stops reporting 0. It stores the given data and
        /// recomputes the customer header index from the new lists.
        /// </summary>
        public void UpdateDataSet(
            CustomerPromocode freeformPromocode,
            List<CurrentPromoCode> currentPromoCodes,
            List<CustomerPromocode> customerPromocodes,
            object selectedPromocode)
        {
            _freeformPromocode = freeformPromocode;
            _currentPromoCodes = currentPromoCodes;
            _customerPromoCodes = customerPromocodes;
            SelectedPromocode = selectedPromocode;
            _dataUpdated = true;
            _customerPromotionsHeaderIndex = _currentPromoCodes.Count + 4;
        }

        #endregion

        #region overrides

        /// <summary>
        /// Works out which slot the position falls in by checking the index fields in order and
        /// fills only the views that slot's layout has.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (!(holder is PromocodeViewHolder promocodesViewHolder))
            {
                return;
            }

            if (position == _freeformPromotionIndex)
            {
                _freeFormPromocodeViewHolder = promocodesViewHolder;
                // SelectedPromocode is typed object, so == here compares references: the row is
                // checked only when the selection is this exact free-form instance.
                promocodesViewHolder.ChkPromoCode.Checked = SelectedPromocode != null && SelectedPromocode == _freeformPromocode;
                if (!string.IsNullOrWhiteSpace(_freeformPromocode?.PromotionCode))
                {
                    // Only writes when the text differs, since setting Text raises TextChanged and
                    // would push the same value back into the model.
                    if (string.CompareOrdinal(promocodesViewHolder.LblFreeFormPromocode.Text, _freeformPromocode?.PromotionCode) != 0)
                    {
                        promocodesViewHolder.LblFreeFormPromocode.Text = _freeformPromocode?.PromotionCode;
                    }
                }
                else
                {
                    promocodesViewHolder.LblFreeFormPromocode.Text = string.Empty;
                }

                // A selected free-form row takes focus and forces the soft keyboard open so the
                // code can be typed straight away.
                if (promocodesViewHolder.ChkPromoCode.Checked)
                {
                    var imm = (Android.Views.InputMethods.InputMethodManager) _activity?.GetSystemService(Android.Content.Context.InputMethodService);
                    promocodesViewHolder.LblFreeFormPromocode.RequestFocus();
                    imm?.ToggleSoftInput(Android.Views.InputMethods.ShowFlags.Forced, Android.Views.InputMethods.HideSoftInputFlags.None);
                }
                promocodesViewHolder.ChkPromoCode.Visibility = promocodesViewHolder.ChkPromoCode.Checked ? ViewStates.Visible : ViewStates.Gone;
                // Typed text goes straight into the free-form model object, which is also what
                // SelectedPromocode holds once this row is chosen.
                promocodesViewHolder.LblFreeFormPromocode.TextChanged += (sender, args) =>
                {
                    _freeformPromocode.PromotionCode = args.Text.ToString();
                };
                return;
            }

            if (position == _creditStatusHeaderIndex)
            {
                promocodesViewHolder.LblHeader.Text = Android.App.Application.Context.Resources.GetString(Resource.String.credit_status);
                return;
            }

            if (position == _currentPromotionsHeaderIndex)
            {
                promocodesViewHolder.LblHeader.Text = Android.App.Application.Context.Resources.GetString(Resource.String.current_promotions);
                return;
            }

            // Current promo rows run from position 4 up to the customer header; with 2 current
            // codes, positions 4 and 5 map to list indices 0 and 1.
            if (position > _currentPromotionsHeaderIndex && position < _customerPromotionsHeaderIndex)
            {
                var item = _currentPromoCodes[position - (_currentPromotionsHeaderIndex + 1)];
                // An item with a blank Identifier is shown as one plain label and never checked,
                // so it works as an informational line rather than a choice.
                if (!string.IsNullOrWhiteSpace(item.Identifier))
                {
                    promocodesViewHolder.LblTitle.Visibility = ViewStates.Visible;
                    promocodesViewHolder.LblTitle.Text = item.Title;
                    promocodesViewHolder.LblSubTitle.Visibility = ViewStates.Visible;
                    promocodesViewHolder.LblSubTitle.Text = item.SubTitleTitle;
                    promocodesViewHolder.LblOnly.Visibility = ViewStates.Gone;
                    // The type test keeps a customer code with the same Identifier from checking a
                    // current promo row; the match itself is ordinal and case-sensitive.
                    promocodesViewHolder.ChkPromoCode.Checked = SelectedPromocode != null
                        && SelectedPromocode is CurrentPromoCode selectedCurrent
                        && string.CompareOrdinal(selectedCurrent.Identifier, item.Identifier) == 0;
                }
                else
                {
                    promocodesViewHolder.LblTitle.Visibility = ViewStates.Gone;
                    promocodesViewHolder.LblSubTitle.Visibility = ViewStates.Gone;
                    promocodesViewHolder.LblOnly.Visibility = ViewStates.Visible;
                    promocodesViewHolder.LblOnly.Text = item.Title;
                    promocodesViewHolder.ChkPromoCode.Checked = false;
                }
                promocodesViewHolder.ChkPromoCode.Visibility = promocodesViewHolder.ChkPromoCode.Checked ? ViewStates.Visible : ViewStates.Gone;
                return;
            }

            if (position == _customerPromotionsHeaderIndex)
            {
                promocodesViewHolder.LblHeader.Text = Android.App.Application.Context.Resources.GetString(Resource.String.your_promo_codes);
                return;
            }

            // Every remaining position past the customer header is a customer code; the credit
            // status row at 2 is excluded and keeps its inflated layout unbound.
            if (position != _creditStatusIndex)
            {
                // With 2 current codes the header is at 6, so position 7 maps to customer index 0
                // and position 9 to index 2.
                var item = _customerPromoCodes[position - (_customerPromotionsHeaderIndex + 1)];
                if (!string.IsNullOrWhiteSpace(item.Identifier))
                {
                    promocodesViewHolder.LblTitle.Visibility = ViewStates.Visible;
                    promocodesViewHolder.LblTitle.Text = item.Title;
                    promocodesViewHolder.LblSubTitle.Visibility = ViewStates.Visible;
                    promocodesViewHolder.LblSubTitle.Text = item.SubTitleTitle;
                    promocodesViewHolder.LblOnly.Visibility = ViewStates.Gone;
                    promocodesViewHolder.ChkPromoCode.Checked = SelectedPromocode != null
                        && SelectedPromocode is CustomerPromocode selectedCustomer
                        && string.CompareOrdinal(selectedCustomer.Identifier, item.Identifier) == 0;
                }
                else
                {
                    promocodesViewHolder.LblTitle.Visibility = ViewStates.Gone;
                    promocodesViewHolder.LblSubTitle.Visibility = ViewStates.Gone;
                    promocodesViewHolder.LblOnly.Visibility = ViewStates.Visible;
                    promocodesViewHolder.LblOnly.Text = item.Title;
                    promocodesViewHolder.ChkPromoCode.Checked = false;
                }
                promocodesViewHolder.ChkPromoCode.Visibility = promocodesViewHolder.ChkPromoCode.Checked ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        /// <summary>
        /// viewType equals the position, so the same range checks as in binding choose the layout
        /// for each slot.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View promoCode;
            if (viewType == _freeformPromotionIndex)
            {
                promoCode = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.FreeFormPromoCodeItemLayout, parent, false);
            }
            else if (viewType == _creditStatusHeaderIndex)
            {
                promoCode = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.HeaderItemLayout, parent, false);
            }
            else if (viewType == _creditStatusIndex)
            {
                promoCode = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.CreditStatusItemLayout, parent, false);
            }
            else if (viewType == _currentPromotionsHeaderIndex)
            {
                promoCode = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.HeaderItemLayout, parent, false);
            }
            else if (viewType > _currentPromotionsHeaderIndex && viewType < _customerPromotionsHeaderIndex)
            {
                promoCode = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.PromocodeItemLayout, parent, false);
            }
            else if (viewType == _customerPromotionsHeaderIndex)
            {
                promoCode = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.HeaderItemLayout, parent, false);
            }
            else
            {
                promoCode = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.PromocodeItemLayout, parent, false);
            }

            // Each holder gets OnClick as its tap callback and the customer header index as it
            // stood when the holder was created.
            var viewHolder = new PromocodeViewHolder(promoCode, viewType, OnClick, _customerPromotionsHeaderIndex);
            return viewHolder;
        }

        /// <summary>
        /// With 2 current and 3 customer codes this gives 10 rows: five fixed slots (free-form, two
        /// credit status rows and two headers) plus the five codes.
        /// </summary>
        public override int ItemCount => _dataUpdated ? _currentPromoCodes.Count + _customerPromoCodes.Count + 5 : 0;
        /// <summary>
        /// Using the position as the view type means the recycled pool only reuses a holder at the
        /// same position, so a slot never receives another slot's layout.
        /// </summary>
        public override int GetItemViewType(int position) => position;
        #endregion

        #region methods
        private void OnClick(int position)
        {
            // A negative position such as RecyclerView.NoPosition comes from a holder that is no
            // longer attached, so the tap is ignored.
            if (position < 0)
            {
                return;
            }

            if (position == _freeformPromotionIndex)
            {
                if (_isFreeFormPromocode)
                {
                    return;
                }
                _isFreeFormPromocode = true;
                SelectedPromocode = _freeformPromocode;
                CurrentPromoCodeChanged?.Invoke(null, SelectedPromocode);
                NotifyDataSetChanged();
            }
            else
            {
                // Any non-free-form tap clears the free-form flag; the credit status row raises
                // PaybackCreditStatusClick, and header taps leave the selection unchanged, yet
                // every branch still raises CurrentPromoCodeChanged and rebinds.
                _isFreeFormPromocode = false;
                if (position == _creditStatusIndex)
                {
                    PaybackCreditStatusClick?.Invoke(null, null);
                }
                else if (position > _currentPromotionsHeaderIndex && position < _customerPromotionsHeaderIndex)
                {
                    var item = _currentPromoCodes[position - (_currentPromotionsHeaderIndex + 1)];
                    SelectedPromocode = item;
                }
                else if (position > _customerPromotionsHeaderIndex)
                {
                    var item = _customerPromoCodes[position - (_customerPromotionsHeaderIndex + 1)];
                    SelectedPromocode = item;
                }

                CurrentPromoCodeChanged?.Invoke(null, SelectedPromocode);
                NotifyDataSetChanged();
            }
        }

        /// <summary>
        /// Swipe callbacks only rebind the row so it springs back; no data is removed.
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

        /// <summary>
        /// Returns the model or header text behind a position, using the same slot order as
        /// binding.
        /// </summary>
        public object GetItem(int position)
        {
            if (position == _freeformPromotionIndex)
            {
                return _freeformPromocode;
            }
            if (position == _creditStatusHeaderIndex)
            {
                return Android.App.Application.Context.Resources.GetString(Resource.String.credit_status);
            }
            // The credit status row returns the same resource string as its header.
            if (position == _creditStatusIndex)
            {
                return Android.App.Application.Context.Resources.GetString(Resource.String.credit_status);
            }
            if (position == _currentPromotionsHeaderIndex)
            {
                return Android.App.Application.Context.Resources.GetString(Resource.String.current_promotions);
            }
            if (position > _currentPromotionsHeaderIndex && position < _customerPromotionsHeaderIndex)
            {
                return _currentPromoCodes[position - (_currentPromotionsHeaderIndex + 1)];
            }
            if (position == _customerPromotionsHeaderIndex)
            {
                return Android.App.Application.Context.Resources.GetString(Resource.String.your_promo_codes);
            }

            // Positions past the customer header index into the customer list; a position beyond
            // ItemCount throws from the list indexer.
            return _customerPromoCodes[position - (_customerPromotionsHeaderIndex + 1)];
        }

        #endregion
    }
}
