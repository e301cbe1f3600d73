/*
 * Holds the views of one row in the split-payment list. The adapter's view type equals the row
 * position, so the constructor compares it with the header positions and the first manual-entry
 * position to decide which views to look up and which listeners to attach. Header rows get the
 * header label. Manual rows report each text change with their view type. Other rows report status
 * taps with their current adapter position.
 */
using System;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using Application = Android.App.Application;


namespace NordeRo.GlobalBooker.Adapters
{
    public class SplitPaymentViewHolder: RecyclerView.ViewHolder
    {
        public SplitPaymentViewHolder(View itemView, 
            int viewType, 
            int sentInvitationsHeaderIndex,
            int newInvitationsHeaderIndex,
            int manualInvitationIndex,
            Action<int,string> listener,
            Action<int> onClickListener
            ) : base(itemView)
        {
            // A header row's view type equals one of the two header positions passed in; the
            // contact, fare and status properties stay null for it.
            if (viewType == sentInvitationsHeaderIndex || viewType == newInvitationsHeaderIndex)
            {
                HeaderView = itemView.FindViewById<LinearLayout>(Resource.Id.llHeader);
                LblHeader = itemView.FindViewById<TextView>(Resource.Id.lblHeader);
                IsHeader = true;
            }
            else if ((manualInvitationIndex > 0) && (viewType >= manualInvitationIndex))
            {
                IsHeader = false;
                // Any type at or after a positive manual index is a manual-entry row, e.g. index 7
                // makes types 7 and 8 manual.
                LblManualContact = itemView.FindViewById<EditText>(Resource.Id.txtManualSplitPaymentContact);
                // Each edit, including text set during binding, passes this row's view type and
                // the new text to the listener, which maps it back to a manual invitation.
                LblManualContact.TextChanged += (sender, args) =>
                {
                    listener?.Invoke(viewType, args.Text?.ToString());
                };
            }

            else
            {
                IsHeader = false;
                LblContact = itemView.FindViewById<TextView>(Resource.Id.txtContact);
                LblFare = itemView.FindViewById<TextView>(Resource.Id.txtFare);
                StatusView = itemView.FindViewById<LinearLayout>(Resource.Id.llStatus);

                if (StatusView != null)
                {
                    // AdapterPosition is read at tap time, not captured at construction, so the
                    // click reports where the row currently sits.
                    StatusView.Click += (sender, args) => { onClickListener.Invoke(AdapterPosition); };
                }
            }
        }

        public TextView LblContact { get; }
        public EditText LblManualContact { get; }
        public TextView LblFare { get; }
        public TextView LblHeader { get; }
        public bool IsHeader { get; set; }
        public LinearLayout HeaderView { get; set; }
        public LinearLayout StatusView { get; set; }
    }
}
