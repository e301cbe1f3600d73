/*
 * Adds swipe-to-remove for tracking contacts in a list. Rows the adapter reports as deletable can
 * be swiped toward the start edge. A swipe shows a five-second snackbar, and pressing OK asks the
 * tracking fragment to remove the contact. The result either dismisses the row or restores the
 * adapter's items, and a SnackBarCallback gets the adapter and position.
 */
using Android.Support.Design.Widget;
using Android.Support.V7.Widget.Helper;
using Android.Views;
using NordeRo.GlobalBooker.Fragments;
using NordeRo.GlobalBooker.Helpers;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Adapters
{
    public class ParentTrackerItemTouchHelperCallback : ItemTouchHelper.SimpleCallback
    {
        private readonly ParentTrackerListAdapter _adapter;
        private readonly View _view;
        private readonly TrackingDetailsFragment _trackingDetailsFragment;

        /// <summary>
        /// The base constructor gets no drag directions and a left swipe; GetMovementFlags below
        /// replaces these per row.
        /// </summary>
        public ParentTrackerItemTouchHelperCallback(ParentTrackerListAdapter adapter, View view, TrackingDetailsFragment trackingDetailsFragment) : base(0, ItemTouchHelper.Left)
        {
            _adapter = adapter;
            _view = view;
            _trackingDetailsFragment = trackingDetailsFragment;
        }

        public override int GetMovementFlags(Android.Support.V7.Widget.RecyclerView recyclerView, Android.Support.V7.Widget.RecyclerView.ViewHolder viewHolder)
        {
            var position = viewHolder.AdapterPosition;

            var isItemValidForDelete = _adapter.CanDelete(position);

            // Returning 0 gives the row no drag or swipe flags, so rows the adapter won't delete
            // cannot be swiped.
            if (!isItemValidForDelete)
            {
                return 0;
            }
            
            const int swipteFlags = ItemTouchHelper.Start;
            
            return MakeMovementFlags(0, swipteFlags);

        }

        public override bool OnMove(
            Android.Support.V7.Widget.RecyclerView recyclerView, 
            Android.Support.V7.Widget.RecyclerView.ViewHolder viewHolder,
            Android.Support.V7.Widget.RecyclerView.ViewHolder target)
        {
            // Drag flags are always zero, so the helper starts no drag that would lead here.
            return true;
        }

        public override void OnSwiped(Android.Support.V7.Widget.RecyclerView.ViewHolder viewHolder, int direction) 
        {
            var position = viewHolder.AdapterPosition;

            // The position and contact are captured at swipe time and used later by the snackbar
            // action and callback.
            var contact = (TrackMyTaxiData)_adapter.GetItem(position);

            var snackbar = Snackbar.Make(_view, Resource.String.remove, 5000);
            
            void Action(View view)
            {
                // Removal only happens on OK; the callback then dismisses the row at the captured
                // position on success or calls UndoItems on failure.
                _trackingDetailsFragment.RemoveTrackingContact(contact, (isSuccess) =>
                    {
                        if (isSuccess)
                        {
                            _adapter.OnItemDismiss(position);
                        }
                        else
                        {
                            _adapter.UndoItems();
                        }
                    }
                );
            }

            var action = snackbar.SetAction(Resource.String.ok, Action);

            action.AddCallback(new SnackBarCallback(_adapter, viewHolder.AdapterPosition));

            action.Show();
        }
    }
}
