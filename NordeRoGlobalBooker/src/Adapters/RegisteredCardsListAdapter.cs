/*
 * Shows saved payment cards in a RecyclerView, where a tap picks a card and a swipe asks for its
 * removal. The adapter binds each CreditCardRegistration to a holder whose Update styles the row
 * by IsDefault. Update also fills the name, masked number and expiry, using asterisk placeholders
 * for blank values. A tap raises CardSelected with that card. The ItemTouchHelper callback slides
 * only the holder's CardView layer, and after a swipe it passes the card to
 * RegisteredCardsFragment.RemoveCard. Either reply from the fragment ends in a rebind of the
 * swiped row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using NordeRo.GlobalBooker.CustomControl;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Models;
using Android.Support.V7.Widget.Helper;
using Android.Graphics;
using NordeRo.GlobalBooker.Fragments;

namespace NordeRo.GlobalBooker.Adapters
{
    public class RegisteredCardsListAdapter : RecyclerView.Adapter, ITouchHelperAdapter
    {
     
        /// <summary>
        /// Held by reference; the adapter never adds or removes cards itself, so ItemCount and
        /// every lookup follow whatever the list holds.
        /// </summary>
        private readonly List<CreditCardRegistration> _cards;
        /// <summary>
        /// Raised from OnClick with the tapped card, with the adapter as sender.
        /// </summary>
        public event EventHandler<CreditCardRegistration> CardSelected;

        public RegisteredCardsListAdapter(List<CreditCardRegistration> cards)
        {
            _cards = cards;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (!(holder is RegisteredCardsViewHolder viewHolder))
            {
                return;
            }
            var card = _cards[position];
            viewHolder.Update(card);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.CardSummeryItemLayout, parent, false);
            RegisteredCardsViewHolder viewHolder = new RegisteredCardsViewHolder(itemView, OnClick);
            return viewHolder;
        }

        public override int ItemCount => _cards.Count;

        /// <summary>
        /// One view type per position, so each holder is bound only to the row index it was created
        /// for.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return position;
        }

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
        /// Returns null when the list is null or the position is not below Count. With 3 cards,
        /// position 3 gives null and position 2 gives the last card.
        /// </summary>
        public object GetItem(int position)
        {
            if (_cards?.Count > position)
            {
                return _cards?.ElementAt(position);
            }

            return null;
        }

        void OnClick(int position)
        {
            // No card lookup happens for clicks that arrive with RecyclerView.NoPosition.
            if (position == RecyclerView.NoPosition) return;
            var item = _cards[position];
            CardSelected?.Invoke(this, item);
        }
    }

    public class RegisteredCardsViewHolder : RecyclerView.ViewHolder
    {
        /// <summary>
        /// Layer behind CardView; the swipe callback moves only CardView, so this layer is
        /// uncovered as the card slides.
        /// </summary>
        public RelativeLayout DeleteBackGround { get; }
        public RelativeLayout CardView { get; set; }
        public ImageView ImageCard { get; set; }


        public TextView LblCardName { get; }
        public TextView LblCardMaskedNumber { get; }
        public TextView LblCardExpiryDate { get; }


        public RegisteredCardsViewHolder(View itemView, Action<int> listener) : base(itemView)
        {
            DeleteBackGround = itemView.FindViewById<RelativeLayout>(Resource.Id.rlDeleteBackground);
            var imgDeleteIcon = itemView.FindViewById<ImageView>(Resource.Id.delete_icon);
            // The delete icon is drawn once per holder into a 30 by 30 rect in the
            // deleteItemForegroundColor resource, and it is kept across rebinds.
            var rect = new RectF(0, 0, 30, 30);
            var bitmap = AppStyle.ImageOfDeleteIcon(rect, ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.deleteItemForegroundColor));
            imgDeleteIcon.SetImageBitmap(bitmap);

            CardView = itemView.FindViewById<RelativeLayout>(Resource.Id.rlCardView);

            ImageCard = itemView.FindViewById<ImageView>(Resource.Id.imageCard);

            LblCardName = itemView.FindViewById<TextView>(Resource.Id.lblCardName);
            LblCardMaskedNumber = itemView.FindViewById<TextView>(Resource.Id.lblCardNumber);
            LblCardExpiryDate = itemView.FindViewById<TextView>(Resource.Id.lblExpiry);

            itemView.Click += (s, e) => listener(AdapterPosition);
        }

        /// <summary>
        /// Called on every bind, and both branches set the background, icon and all three label
        /// colors, so a recycled holder keeps no styling from the previous card.
        /// </summary>
        public void Update(CreditCardRegistration card)
        {
            // IsDefault chooses between two sets of resources: the background drawable, the icon
            // color and the label color.
            if (card.IsDefault)
            {
                CardView.Background = ContextCompat.GetDrawable(Android.App.Application.Context, Resource.Drawable.registeredCardBackgroundDefault);
                var rect = new RectF(0, 0, 40, 40);
                var bitmap = AppStyle.ImageOfPaymentTypeCredit(rect, ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.registeredCardColorNormal)); 
                ImageCard.SetImageBitmap(bitmap);

                // Label colors come from string resources parsed by Color.ParseColor, so those
                // strings must hold a color such as #RRGGBB, because ParseColor throws on anything
                // else.
                LblCardName.SetTextColor(Android.Graphics.Color.ParseColor(Android.App.Application.Context.Resources.GetString(Resource.String.registeredCardColorNormal)));
                LblCardMaskedNumber.SetTextColor(Android.Graphics.Color.ParseColor(Android.App.Application.Context.Resources.GetString(Resource.String.registeredCardColorNormal)));
                LblCardExpiryDate.SetTextColor(Android.Graphics.Color.ParseColor(Android.App.Application.Context.Resources.GetString(Resource.String.registeredCardColorNormal)));
            }
            else
            {
                CardView.Background = ContextCompat.GetDrawable(Android.App.Application.Context, Resource.Drawable.registeredCardBackgroundNormal);
                var rect = new RectF(0, 0, 40, 40);
                var bitmap = AppStyle.ImageOfPaymentTypeCredit(rect, ContextCompat.GetColor(Android.App.Application.Context, Resource.Color.registeredCardColorDefault));
                ImageCard.SetImageBitmap(bitmap);

                LblCardName.SetTextColor(Android.Graphics.Color.ParseColor(Android.App.Application.Context.Resources.GetString(Resource.String.registeredCardColorDefault)));
                LblCardMaskedNumber.SetTextColor(Android.Graphics.Color.ParseColor(Android.App.Application.Context.Resources.GetString(Resource.String.registeredCardColorDefault)));
                LblCardExpiryDate.SetTextColor(Android.Graphics.Color.ParseColor(Android.App.Application.Context.Resources.GetString(Resource.String.registeredCardColorDefault)));
            }

            LblCardName.Text = card.CardName;
            // A blank masked number shows a fixed all-asterisk placeholder.
            LblCardMaskedNumber.Text = string.IsNullOrWhiteSpace(card.DecryptedMaskedCardNumber) ? "**** **** **** ****" : card.DecryptedMaskedCardNumber;
            // If either month or year is blank, both are replaced by "**". A card with month "07"
            // but no year shows the card_exp format filled with "**" and "**".
            if (string.IsNullOrWhiteSpace(card.DecryptedExpiryMonth) || string.IsNullOrWhiteSpace(card.DecryptedExpiryYear))
            {
                LblCardExpiryDate.Text = string.Format(Android.App.Application.Context.Resources.GetString(Resource.String.card_exp), "**", "**");
            }
            else
            {
                // card_exp receives the month as its first argument and the year as its second.
                LblCardExpiryDate.Text = string.Format(Android.App.Application.Context.Resources.GetString(Resource.String.card_exp), card.DecryptedExpiryMonth, card.DecryptedExpiryYear);
            }
        }
    }

    /// <summary>
    /// Swipe handling for the card list: it uses the adapter for item lookup and refresh, and the
    /// fragment to carry out the removal.
    /// </summary>
    public class RegisteredCardItemTouchHelperCallback : ItemTouchHelper.SimpleCallback
    {
        private readonly RegisteredCardsListAdapter _adapter;
        private readonly View _view;
        private readonly RegisteredCardsFragment _registeredCardsFragment;

        /// <summary>
        /// The base constructor is given ActionStateIdle as drag directions, but GetMovementFlags
        /// below overrides the method through which SimpleCallback would use these arguments.
        /// </summary>
        public RegisteredCardItemTouchHelperCallback(RegisteredCardsListAdapter adapter, View view, RegisteredCardsFragment registeredCardsFragment) : base(ItemTouchHelper.ActionStateIdle, ItemTouchHelper.Left)
        {
            _adapter = adapter;
            _view = view;
            _registeredCardsFragment = registeredCardsFragment;
        }

        public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            // Drag flags are 0, so no row can be dragged and OnMove is never reached through a
            // drag; only the swipe flag value is passed on.
            int swipeFlags = 16;
            return MakeMovementFlags(0, swipeFlags);
        }

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
        {
            return true;
        }

        public override void OnSelectedChanged(RecyclerView.ViewHolder viewHolder, int actionState)
        {
            // viewHolder is null when the touch interaction ends, so only a newly selected row is
            // passed to OnSelected.
            if (viewHolder != null)
            {
                var foregroundView = ((RegisteredCardsViewHolder)viewHolder).CardView;
                DefaultUIUtil.OnSelected(foregroundView);
            }
        }

        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            // The position is captured before RemoveCard is called, and the reply closure uses
            // that captured value to refresh the swiped row.
            var position = viewHolder.AdapterPosition;

            var card = (CreditCardRegistration)_adapter.GetItem(position);


            // GetItem returns null for a position past the list, and in that case no removal is
            // requested.
            if (card != null)
            {
                // Success leads to OnItemDismiss and failure to OnItemUndo; both call
                // NotifyItemChanged, which rebinds that row.
                _registeredCardsFragment.RemoveCard(card, new Action<bool>((isSuccess) => 
                {
                    if (isSuccess)
                    {
                        _adapter.OnItemDismiss(position);
                    }
                    else
                    {
                        _adapter.OnItemUndo(position);
                    }
                }));
            }
        }

        public override void OnChildDrawOver(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
        {
            // The cast assumes every holder in this list is a RegisteredCardsViewHolder; any other
            // holder type would throw InvalidCastException.
            var foregroundView = ((RegisteredCardsViewHolder)viewHolder).CardView;
            // Passing CardView instead of the whole item view means only the foreground is drawn
            // offset by dX, while the delete background stays in place.
            DefaultUIUtil.OnDrawOver(c, recyclerView, foregroundView, dX, dY, actionState, isCurrentlyActive);
        }

        public override void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            var foregroundView = ((RegisteredCardsViewHolder)viewHolder).CardView;
            // Resets CardView when the swipe interaction ends, undoing the offset applied in
            // OnChildDraw.
            DefaultUIUtil.ClearView(foregroundView);
        }

        public override void OnChildDraw(Canvas canvas, RecyclerView recyclerView,
                        RecyclerView.ViewHolder viewHolder, float dX, float dY,
                        int actionState, bool isCurrentlyActive)
        {
            var foregroundView = ((RegisteredCardsViewHolder)viewHolder).CardView;
            DefaultUIUtil.OnDraw(canvas, recyclerView,
                    foregroundView, dX, dY,
                    actionState, isCurrentlyActive);
        }
    }
}
