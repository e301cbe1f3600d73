/*
 * Lets the user pick one payment method from a list of facilities, shown by their labels in a
 * NumberPicker, with the title worded either for a co-payment update or for a normal payment
 * choice. _selectedPaymentMethod starts as the given default. The picker's ValueChanged handler
 * replaces it with the facility at the picker index, and Select hands the current value to the
 * callback before closing, while Cancel only closes. Picker positions map one-to-one onto
 * _paymentTypes in list order, which is what lets an index stand for a facility.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using NordeRo.GlobalBooker.Models;

using Newtonsoft.Json;

namespace NordeRo.GlobalBooker.Fragments.DialogFragments {
    public class PaymentSelectionDialogFragment : DialogFragment {

        private readonly Action<BookingPaymentMethod> _callbackAction;
        private NumberPicker _npPaymentTypes;
        private Button _selectButton, _cancelButton;

        private BookingPaymentMethod _selectedPaymentMethod;
        private readonly BookingPaymentMethod _defaultPaymentMethod;
        private readonly bool _isCoPaymentUpdate;
        private readonly IList<BookingPaymentFacility> _paymentTypes;

        public PaymentSelectionDialogFragment(FleetServiceSettings fleetSettings, BookingPaymentMethod defaultPaymentMethod,
                                              bool isCoPaymentUpdate, IList<BookingPaymentFacility> paymentTypes, Action<BookingPaymentMethod> callbackAction) {
            _selectedPaymentMethod = defaultPaymentMethod;
            _defaultPaymentMethod = defaultPaymentMethod;
            _paymentTypes = paymentTypes;
            _isCoPaymentUpdate = isCoPaymentUpdate;
            _callbackAction = callbackAction;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            View v = inflater.Inflate(Resource.Layout.PaymentTypePicker, container, false);

            var lblTitle = v.FindViewById<TextView>(Resource.Id.lblTitle);
            lblTitle.Text = _isCoPaymentUpdate ? Android.App.Application.Context.Resources.GetString(Resource.String.select_copayment_type) 
                                               : Android.App.Application.Context.Resources.GetString(Resource.String.select_payment_type);

            _npPaymentTypes = v.FindViewById<NumberPicker>(Resource.Id.npPaymentTypes);
            _npPaymentTypes.ValueChanged += (sender, args) => {
                // args.NewVal is a picker position, and it indexes _paymentTypes directly because
                // BindNumberPicker sets the range to 0 through Count - 1 in the same order as the
                // labels.
                _selectedPaymentMethod = _paymentTypes[args.NewVal].PaymentFacility;
            };

            _selectButton = v.FindViewById<Button>(Resource.Id.btnSelect);
            _selectButton.Click += (sender, args) => {
                _callbackAction?.Invoke(_selectedPaymentMethod);
                Dismiss();
            };

            _cancelButton = v.FindViewById<Button>(Resource.Id.btnCancel);
            _cancelButton.Click += (sender, args) => {
                Dismiss();
            };

            BindPaymentTypes();

            return v;
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState) {
            var dialog = base.OnCreateDialog(savedInstanceState);
            dialog.SetCancelable(false);
            dialog.SetCanceledOnTouchOutside(false);
            return dialog;
        }

        private void BindPaymentTypes() {
            BindNumberPicker(_npPaymentTypes, _paymentTypes.Select(pt => pt.Label).ToArray());
            // FindIndex returns -1 when the default is not in the list, and the picker then shows
            // the first entry; with three facilities and an absent default, position 0 is
            // displayed.
            var index = _paymentTypes.ToList().FindIndex(pt => pt.PaymentFacility == _selectedPaymentMethod);
            _npPaymentTypes.Value = index >= 0 ? index : 0;
        }

        private void BindNumberPicker(NumberPicker np, string[] items) {
            // An empty list leaves the picker's displayed values and range untouched, so no labels
            // are bound.
            if (!items.Any()) {
                return;
            }

            np.SetDisplayedValues(items);
            np.MinValue = 0;
            np.MaxValue = items.Length - 1;
            // Scrolling stops at the first and last entries instead of wrapping around.
            np.WrapSelectorWheel = false;
        }
    }
}
