using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using NordeRo.GlobalBooker.Adapters;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.Managers;
using NordeRo.GlobalBooker.Models;

namespace NordeRo.GlobalBooker.Fragments
{
    /// <summary>
    /// The customer's promo codes: a typed code, the current promotions and the customer's own
    /// codes, with the payback credit status. Done checks the chosen code with the service; for a
    /// booking the checked code goes to the callback, in the wallet the service's answer is shown.
    /// </summary>
    public class PromoCodesFragment : Android.Support.V4.App.Fragment, IBackButton
    {
        private readonly Action<string, PromoCodesFragment> _onDoneAction;
        private readonly CustomerPromocode _freeformPromocode;
        private object _selectedPromocode;
        private ProgressBar _progressBar;

        public PromoCodesFragment() : this(null, null)
        {
        }

        public PromoCodesFragment(string promoCode, Action<string, PromoCodesFragment> onDone)
        {
            _freeformPromocode = new CustomerPromocode { PromotionCode = promoCode };
            _onDoneAction = onDone;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.PromoCodesFragment, null);

            var toolbar = view.FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            toolbar.SetBackgroundColor(new Color(ContextCompat.GetColor(Activity, Resource.Color.toolbarColor)));
            ((AppCompatActivity)Activity).SetSupportActionBar(toolbar);
            ((AppCompatActivity)Activity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            toolbar.NavigationClick += (sender, args) => OnBackButtonClick();

            _progressBar = view.FindViewById<ProgressBar>(Resource.Id.progressBar);

            // The lists are shown as held, then again as the service returns them.
            var rvPromotionCodes = view.FindViewById<RecyclerView>(Resource.Id.rvPromotionCodes);
            rvPromotionCodes.SetLayoutManager(new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false));
            BindPromoCodes(rvPromotionCodes);
            GlobalBookerModel.Instance.RetrievePromoCodes(() => Activity?.RunOnUiThread(() => BindPromoCodes(rvPromotionCodes)));

            var btnDone = view.FindViewById<Button>(Resource.Id.btnDone);
            btnDone.Click += (sender, args) => VerifySelectedCode();

            return view;
        }

        /// <summary>
        /// A new adapter for the model's lists: its row types follow the positions, so a changed
        /// list cannot reuse the old rows.
        /// </summary>
        private void BindPromoCodes(RecyclerView rvPromotionCodes)
        {
            var model = GlobalBookerModel.Instance;
            var currentPromoCodes = model.ActiveBookingPromoCodes?.CurrentPromotions?.ToList() ?? new List<CurrentPromoCode>();
            var customerPromoCodes = model.CustomerPromoCodes?.CustomerPromocodes?.ToList() ?? new List<CustomerPromocode>();
            var promoCodesListAdapter = new PromoCodesListAdapter(_freeformPromocode, currentPromoCodes, customerPromoCodes, null, Activity as AppCompatActivity);
            promoCodesListAdapter.UpdateDataSet(_freeformPromocode, currentPromoCodes, customerPromoCodes, null);
            promoCodesListAdapter.CurrentPromoCodeChanged += (sender, promocode) => _selectedPromocode = promocode;
            promoCodesListAdapter.PaybackCreditStatusClick += (sender, args) =>
                MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.credit_status), model.PaybackCredit?.Status ?? string.Empty, Activity);
            _selectedPromocode = null;
            rvPromotionCodes.SetAdapter(promoCodesListAdapter);
        }

        private void VerifySelectedCode()
        {
            // With no row chosen the typed code counts. Current promotions are customer codes too,
            // so one cast covers every row.
            var promoCode = ((_selectedPromocode ?? _freeformPromocode) as CustomerPromocode)?.PromotionCode?.Trim();
            if (string.IsNullOrWhiteSpace(promoCode))
            {
                MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.promocode), Resources.GetString(Resource.String.enter_your_promocode), Activity);
                return;
            }

            _progressBar.Visibility = ViewStates.Visible;
            GlobalBookerModel.Instance.VerifyPromoCode(promoCode, (success, message) => Activity?.RunOnUiThread(() =>
            {
                _progressBar.Visibility = ViewStates.Gone;
                if (success && _onDoneAction != null)
                {
                    _onDoneAction(promoCode, this);
                }
                else
                {
                    MessageDisplayManager.Instance.DisplayAlertBox(Resources.GetString(Resource.String.promocode), message, Activity);
                }
            }));
        }

        #region IBackButton Implementation

        /// <summary>
        /// The wallet fills its activity, which closes; a booking's picker lies over the booking,
        /// which shows again.
        /// </summary>
        public void OnBackButtonClick()
        {
            if (_onDoneAction == null)
            {
                Activity?.Finish();
            }
            else
            {
                FragmentsManager.Instance.RemoveFragment(Activity as AppCompatActivity, this, true, true);
            }
        }

        #endregion
    }
}
