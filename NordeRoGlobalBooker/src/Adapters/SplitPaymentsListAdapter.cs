/*
 * Lays out split-payment invitations in a RecyclerView as positioned sections. With headers on,
 * the list is a sent header plus sent rows (omitted when none were sent), then a new-invitations
 * header with its rows, then editable manual rows. With headers off, only sent invitations are
 * listed. UpdateAllIndex computes section starts and counts, and every position lookup depends on
 * them. GetItemViewType returns the position itself, so each row gets a distinct view type from
 * which OnCreateViewHolder and SplitPaymentViewHolder pick the layout. Edits to manual rows are
 * written back into the supplied manual list, and tapping a rejected sent invitation calls the
 * resend action.
 */
using Android.App;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using NordeRo.GlobalBooker.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Application = Android.App.Application;
using Color = Android.Graphics.Color;

namespace NordeRo.GlobalBooker.Adapters
{
    public class SplitPaymentsListAdapter: RecyclerView.Adapter
    {
        private readonly string _currencySymbol;
        private readonly List<SplitPayment> _sentInvitations;
        private readonly List<SplitPayment> _newInvitations;
        private readonly List<SplitPayment> _manualInvitations;
        private readonly bool _showHeaders;
        private readonly bool _showFare;
        private readonly Action<SplitPayment> _resendAction;

        /// <summary>
        /// Counts and section starts drive ItemCount and every position lookup; -1 marks an absent
        /// header or manual section, and they only change in UpdateAllIndex and
        /// ShowManualInvitation.
        /// </summary>
        private int _sentInvitationsCount;
        private int _newInvitationsCount;
        private int _manualInvitationsCount;
        private int _sentInvitationsHeaderIndex = -1;
        private int _newInvitationsHeaderIndex = -1; 
        private int _manualInvitationIndex = -1;

        public SplitPaymentsListAdapter(
            string currencySymbol, 
            List<SplitPayment> sentInvitations,
            List<SplitPayment> newInvitations,
            List<SplitPayment> manualInvitation,
            bool showHeaders,
            bool showFare,
            Action<SplitPayment> resendAction
            ) 
        {
            _currencySymbol = currencySymbol?.Trim().Clone() as string ?? "";
            _sentInvitations = sentInvitations;
            _newInvitations = newInvitations;
            _manualInvitations = manualInvitation;
            _showHeaders = showHeaders;
            _showFare = showFare;
            _resendAction = resendAction;
           UpdateAllIndex();
        }

        /// <summary>
        /// Recomputes section positions from the lists. Example with headers, 2 sent, 3 new, 1
        /// manual: sent header 0, sent rows 1-2, new header 3, new rows 4-6, manual start 3+3+1=7,
        /// and ItemCount 2+3+1+1+1=8.
        /// </summary>
        public void UpdateAllIndex()
        {
       
            if (_showHeaders)
            {
                if (_sentInvitations?.Count > 0)
                {
                    _sentInvitationsHeaderIndex = 0;
                    _sentInvitationsCount = _sentInvitations?.Count > 0 ? _sentInvitations.Count : 0;
                }
                else
                {
                    _sentInvitationsHeaderIndex = -1;
                    _sentInvitationsCount = 0;
                }
                // With no sent invitations, the new-invitations header moves to position 0; it is
                // never -1 here, so that header is always shown when headers are on.
                _newInvitationsHeaderIndex = _sentInvitations?.Count > 0 ? _sentInvitationsCount + 1 : 0;
                _newInvitationsCount = _newInvitations?.Count > 0 ? _newInvitations.Count : 0;
                _manualInvitationsCount = _manualInvitations?.Count > 0 ? _manualInvitations.Count : 0;
                // Manual rows start just after the last new invitation; with no manual invitations
                // the start is -1.
                _manualInvitationIndex = _manualInvitationsCount > 0 ? _newInvitationsHeaderIndex + _newInvitationsCount + 1 : -1;

            }
            else
            {
                // Without headers, only the sent count is updated; the other counts and indexes
                // keep earlier values but are not used by ItemCount in this mode.
                _sentInvitationsCount = _sentInvitations?.Count > 0 ? _sentInvitations.Count : 0;
              

            }
         
        }

        /// <summary>
        /// Recounts manual invitations and their start position after items are added to the shared
        /// manual list, without touching the other sections.
        /// </summary>
        public void ShowManualInvitation()
        {
            _manualInvitationsCount = _manualInvitations.Count;
            _manualInvitationIndex = _manualInvitationsCount > 0 ? _newInvitationsHeaderIndex + _newInvitationsCount + 1 : -1;

        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (!(holder is SplitPaymentViewHolder viewHolder))
                return;

            if (position == _sentInvitationsHeaderIndex)
            {
                viewHolder.LblHeader.Text = Application.Context.Resources.GetString(Resource.String.invitations_sent);

                return;
            }

            if (position == _newInvitationsHeaderIndex)
            {
                viewHolder.LblHeader.Text = Application.Context.Resources.GetString(Resource.String.new_invitations);
                return;
            }

            // A manual start is always at least 1 when present, because the new header is at 0 or
            // later, so the positive check only excludes -1.
            if ((_manualInvitationIndex > 0) && (position >= _manualInvitationIndex))
            {
                var manualSplitPayment = _manualInvitations[position - _manualInvitationIndex];
                viewHolder.LblManualContact.Text = manualSplitPayment?.Mobile;
                viewHolder.LblManualContact.Invalidate();

                return;
            }

            if (!viewHolder.IsHeader)
            {

                if (_showHeaders)
                {
                    // Sent rows sit just after a header at 0, so position - 1 is the list index;
                    // e.g. position 2 reads the second sent invitation.
                    if (_sentInvitationsHeaderIndex >= 0 && position > _sentInvitationsHeaderIndex && position <= (_sentInvitationsHeaderIndex + _sentInvitationsCount))
                    {
                        var sentSplitPayment = _sentInvitations[position - 1];

                        UpdateUI(sentSplitPayment, viewHolder, true);
                    }
                    else if (_newInvitationsHeaderIndex >= 0)
                    {
                        // New rows are offset by the header position plus one; with the new header
                        // at 3, position 5 reads the third new invitation.
                        var newSplitPayment = _newInvitations[position - (_newInvitationsHeaderIndex + 1)];

                        UpdateUI(newSplitPayment, viewHolder, false);
                    }
                }
                else
                {
                    // Without headers, positions map directly to sent invitations.
                    var sentSplitPayment = _sentInvitations[position];

                    UpdateUI(sentSplitPayment, viewHolder);
                }
            }
        }

        private void UpdateUI(SplitPayment splitPayment, SplitPaymentViewHolder viewHolder, bool showStatus = true)
        {
            if (splitPayment == null)
                return;

            // Shows the user name when present, otherwise the mobile number, or the unknown-status
            // text when the mobile is blank.
            viewHolder.LblContact.Text = !string.IsNullOrEmpty(splitPayment?.UserName) ? splitPayment?.UserName?.Clone() as string : string.IsNullOrWhiteSpace(splitPayment?.Mobile) ? Application.Context.Resources.GetString(Resource.String.status_unknown) : splitPayment.Mobile;
         
            if (splitPayment?.AuthorisedAmount > 0)
            {
                viewHolder.LblFare.Visibility = ViewStates.Visible;
                viewHolder.StatusView.Visibility = ViewStates.Gone;
                // Any authorised amount beats the request status; e.g. symbol "€" and 12.5 give
                // "€12.50", with the grouping separator taken from the current culture.
                viewHolder.LblFare.Text = string.Format("{0}{1:N02}", _currencySymbol, splitPayment.AuthorisedAmount);
            }
            else if(_showFare && splitPayment?.RequestStatus == SplitPaymentRequestStatusType.Accepted)
            {
                viewHolder.LblFare.Visibility = ViewStates.Visible;
                viewHolder.StatusView.Visibility = ViewStates.Gone;
                viewHolder.LblFare.SetTextColor(Color.Red);
                viewHolder.LblFare.Text = Application.Context.Resources.GetString(Resource.String.declined);
            }
            else
            {
                // Each case sets visibility and colour itself because holders keep settings from
                // earlier binds; a status matching no case leaves the row unchanged.
                switch (splitPayment.RequestStatus)
                {

                    case SplitPaymentRequestStatusType.Unknown:
                        viewHolder.LblFare.Visibility = ViewStates.Visible;
                        viewHolder.StatusView.Visibility = ViewStates.Gone;
                        viewHolder.LblFare.SetTextColor(Color.Blue);
                        // In the new-invitations section showStatus is false, so a still-waiting
                        // request shows blank instead of the waiting text.
                        viewHolder.LblFare.Text = showStatus ? Application.Context.Resources.GetString(Resource.String.waiting) : "";
                        break;
                    case SplitPaymentRequestStatusType.Accepted:
                        viewHolder.LblFare.Visibility = ViewStates.Visible;
                        viewHolder.StatusView.Visibility = ViewStates.Gone;
                        viewHolder.LblFare.SetTextColor(Color.Green);
                        viewHolder.LblFare.Text = Application.Context.Resources.GetString(Resource.String.accepted);
                        break;
                    case SplitPaymentRequestStatusType.Rejected:
                        viewHolder.LblFare.SetTextColor(Color.Red);
                        viewHolder.LblFare.Text = Application.Context.Resources.GetString(Resource.String.rejected);
                        // Rejected rows hide the fare label and show the status view, whose tap
                        // goes to OnClick for a resend.
                        viewHolder.LblFare.Visibility = ViewStates.Gone;
                        viewHolder.StatusView.Visibility = ViewStates.Visible;
                   
                        break;
                }
            }

            viewHolder.LblFare.Invalidate();
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView;
            // The view type is the position, so comparing it with the header and manual positions
            // selects the layout for that row.
            if (viewType == _sentInvitationsHeaderIndex || viewType == _newInvitationsHeaderIndex)
                 itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.HeaderItemLayout, parent, false);
            else if ((_manualInvitationIndex > 0) && (viewType >= _manualInvitationIndex ))
            {
                itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.ManualSplitPaymentItemLayout, parent, false);
            }
            else itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.SplitPaymentItemLayout, parent, false);

            var splitPayménts = new SplitPaymentViewHolder(
                itemView,
                viewType,
                _sentInvitationsHeaderIndex,
                _newInvitationsHeaderIndex,
                _manualInvitationIndex,
                (int manualInvitationIndex, string mobile) =>
                {
                    // The holder passes its view type, which is its position, so subtracting the
                    // current manual start gives the manual list index; e.g. position 8 with start
                    // 7 updates the second manual invitation.
                    _manualInvitations.ElementAt(manualInvitationIndex - _manualInvitationIndex).Mobile = mobile?.Clone() as string;
                },
                OnClick
            );

            return splitPayménts;
        }

        public override int ItemCount
        {
            get
            {
                if (!_showHeaders)
                    return _sentInvitationsCount;

                // Each header adds one row only when its index is set; e.g. with no sent
                // invitations and 3 new, the count is 3 plus one header.
                var count = _sentInvitationsCount + _newInvitationsCount + _manualInvitationsCount + (_sentInvitationsHeaderIndex < 0 ? 0 : 1) + (_newInvitationsHeaderIndex < 0 ? 0 : 1);

                return count;
            }
        }

        public override int GetItemViewType(int position)
        {
            // Returning the position makes every row its own view type, so RecyclerView only
            // reuses a holder at the position it was created for.
            return position;
        }

        private void OnClick(int position)
        {
            // With headers the sent header takes position 0, so a tapped sent row at position 1 is
            // list index 0; the bounds check skips taps outside the sent list.
            var index = _showHeaders ? position - 1 : position;

            if (index >= 0 && _sentInvitations?.Count > index)
            {
               var splitPayment = _sentInvitations[index];

               if (splitPayment?.RequestStatus == SplitPaymentRequestStatusType.Rejected)
               {
                   _resendAction?.Invoke(splitPayment);
               }
            }
        }
    }
}
