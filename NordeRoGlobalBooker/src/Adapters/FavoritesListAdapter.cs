/*
 * Shows saved favourite locations in a RecyclerView, reports a tapped location through a callback,
 * and lets a swipe ask FavoritesFragment to remove one. The adapter binds each row's name and its
 * address on a single line. FavoriteItemTouchHelperCallback looks up the swiped item through the
 * adapter's GetItem and, once the fragment reports the outcome, calls OnItemDismiss or OnItemUndo
 * to redraw the row. During a swipe the drawing helpers move only the holder's FavoriteView
 * layout, not the whole row.
 */
using Android.Support.V7.Widget;
using Android.Views;
using NordeRo.GlobalBooker.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Support.V7.Widget.Helper;
using Android.Widget;
using NordeRo.GlobalBooker.Fragments;
using View = Android.Views.View;


namespace NordeRo.GlobalBooker.Adapters
{
    public class FavoritesListAdapter : RecyclerView.Adapter, Interfaces.ITouchHelperAdapter
    {
        private readonly List<FavoriteLocation> _favouriteLocations;
        private readonly Action<FavoriteLocation> _callbackAction;

        public FavoritesListAdapter(List<FavoriteLocation> favoriteLocations, Action<FavoriteLocation> callbackAction)
        {
            _favouriteLocations = favoriteLocations;
            _callbackAction = callbackAction;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (!(holder is FavoritesViewHolder favoritesViewHolder))
            {
                return;
            }

            var item = _favouriteLocations.ElementAt(position);
            favoritesViewHolder.LblAddressLine1.Text = item?.Name;
            // Newlines in the home-screen address are replaced by spaces, so an address stored on
            // two lines is shown on one line joined by a space.
            favoritesViewHolder.LblAddressLine2.Text = item?.Address?.HomeScreenAddress?.Replace('\n', ' ');
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.FavoriteItemLayout, parent, false);
            var favouritesViewHolder = new FavoritesViewHolder(itemView, OnClick);

            return favouritesViewHolder;
        }

        public override int ItemCount => _favouriteLocations?.Count ?? 0;

        /// <summary>
        /// Each position gets its own view type, so a holder is only reused for the same position.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return position;
        }

        private void OnClick(int position)
        {
            // A -1 click, the AdapterPosition a row has while detached, is ignored.
            if (position == RecyclerView.NoPosition) return;
            // The location is taken from the list as it stands at tap time and passed to the
            // callback, if one was given.
            var location = _favouriteLocations.ElementAt(position);
            _callbackAction?.Invoke(location);
        }

        /// <summary>
        /// Both outcomes only rebind the row at the given position, so it is redrawn from the
        /// list's current data.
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
        /// Returns the location at position as object; the swipe callback casts it back to
        /// FavoriteLocation.
        /// </summary>
        public object GetItem(int position)
        {
            return _favouriteLocations.ElementAt(position);
        }
    }

    public class FavoritesViewHolder : RecyclerView.ViewHolder
    {
        public RelativeLayout DeleteBackGround { get; }
        public RelativeLayout FavoriteView { get; set; }
        public TextView LblAddressLine1 { get; }
        public TextView LblAddressLine2 { get; }

        public FavoritesViewHolder(View itemView,Action<int> listener) : base(itemView)
        {
            // FavoriteView is the layout the swipe callback moves and draws.
            DeleteBackGround = itemView.FindViewById<RelativeLayout>(Resource.Id.rlDeleteBackground);
            FavoriteView = itemView.FindViewById<RelativeLayout>(Resource.Id.rlFavouriteView);
            LblAddressLine1 = itemView.FindViewById<TextView>(Resource.Id.lblAddressLine1);
            LblAddressLine2 = itemView.FindViewById<TextView>(Resource.Id.lblAddressLine2);

            itemView.Click += (s, e) => listener(AdapterPosition);
        }
    }

    public class FavoriteItemTouchHelperCallback : ItemTouchHelper.SimpleCallback
    {
        private readonly FavoritesListAdapter _adapter;
        private readonly View _view;
        private readonly FavoritesFragment _favoritesFragment;

        /// <summary>
        /// The base flags allow no drag and a left swipe; GetMovementFlags below overrides them
        /// with a Start swipe.
        /// </summary>
        public FavoriteItemTouchHelperCallback(FavoritesListAdapter adapter, View view, FavoritesFragment favoritesFragment) : base(0, ItemTouchHelper.Left)
        {
            _adapter = adapter;
            _view = view;
            _favoritesFragment = favoritesFragment;
        }

        public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            // Start follows layout direction, so it means left in left-to-right layouts and right
            // in right-to-left ones. Zero drag flags mean rows cannot be reordered.
            const int swipeFlags = ItemTouchHelper.Start;
            return MakeMovementFlags(0, swipeFlags);
        }

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
        {
            return true;
        }

        public override void OnSelectedChanged(RecyclerView.ViewHolder viewHolder, int actionState)
        {
            // viewHolder is null when the helper returns to idle, so only a newly selected row is
            // handled.
            if (viewHolder != null)
            {
                var foregroundView = ((FavoritesViewHolder)viewHolder).FavoriteView;
                
                DefaultUIUtil.OnSelected(foregroundView);
            }

        }

        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            // The position is captured now and used again when the removal result arrives.
            var position = viewHolder.AdapterPosition;
            var favourite = (FavoriteLocation)_adapter.GetItem(position);

            // Whether removal succeeds or fails, the row at the captured position is rebound, so
            // it is drawn again from the adapter's data.
            _favoritesFragment.RemoveFavorite(favourite, isSuccess =>
            {
                if (isSuccess)
                {
                    _adapter.OnItemDismiss(position);
                }
                else
                {
                    _adapter.OnItemUndo(position);
                }
            });
        }

        public override void OnChildDrawOver(Android.Graphics.Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
        {
            // Drawing, selection and clearing are all handed to DefaultUIUtil with FavoriteView,
            // so only that layout is moved by dX while the rest of the row stays where it is.
            var foregroundView = ((FavoritesViewHolder)viewHolder).FavoriteView;
            DefaultUIUtil.OnDrawOver(c, recyclerView, foregroundView, dX, dY, actionState, isCurrentlyActive);
        }

        public override void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            var foregroundView = ((FavoritesViewHolder)viewHolder).FavoriteView;
            // Resets FavoriteView's translation once the swipe or its animation ends.
            DefaultUIUtil.ClearView(foregroundView);
        }

        public override void OnChildDraw(Android.Graphics.Canvas canvas, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
        {
            var foregroundView = ((FavoritesViewHolder)viewHolder).FavoriteView;
            DefaultUIUtil.OnDraw(canvas, recyclerView, foregroundView, dX, dY, actionState, isCurrentlyActive);
        }
    }
}
