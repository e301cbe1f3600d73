/*
 * Keeps host-level feature flags and one integer interval as a Realm object. Clone gives a copy
 * that is not attached to any realm. Update writes another instance's values into this one inside
 * its own write transaction on the given realm, so it must not be called while a write is already
 * open on that realm.
 */
using System;
using Newtonsoft.Json;
using Realms;

namespace NordeRo.GlobalBooker.Models
{
    [Realms.Preserve(AllMembers = true)]
    public class AppSettingsHost : RealmObject, ICloneable
    {
        [Preserve]
        public bool ShowAccountBookingOption { get; set; }

        [Preserve]
        public bool CallOnApproachEnabled { get; set; }

        [Preserve]
        public bool SMSOnApproachEnabled { get; set; }

        /// <summary>
        /// Read from and written to JSON under the shorter name CCPaymentGatewayEnabled rather than
        /// the property name.
        /// </summary>
        [Preserve]
        [JsonProperty("CCPaymentGatewayEnabled")]
        public bool CreditCardPaymentGatewayEnabled { get; set; }

        [Preserve]
        public bool PreAuthoriseCreditCard { get; set; }

        [Preserve]
        public bool PromotionCodesEnabled { get; set; }

        [Preserve]
        public int PaybackCreditStatusUpdateInterval { get; set; }

        [Preserve]
        public bool PushNotificationEnabled { get; set; }

        [Preserve]
        public bool CallDriverEnabled { get; set; }

        [Preserve]
        public bool SMSDriverEnabled { get; set; }

        [Preserve]
        public bool PreferredDriverEnabled { get; set; }

        /// <summary>
        /// Copies every property, including the interval, into a new object that can be changed
        /// without a transaction.
        /// </summary>
        public Object Clone()
        {
            var copySettings = new AppSettingsHost
            {
                ShowAccountBookingOption = this.ShowAccountBookingOption,
                CallOnApproachEnabled = this.CallOnApproachEnabled,
                SMSOnApproachEnabled = this.SMSOnApproachEnabled,
                CreditCardPaymentGatewayEnabled = this.CreditCardPaymentGatewayEnabled,
                PreAuthoriseCreditCard = this.PreAuthoriseCreditCard,
                PromotionCodesEnabled = this.PromotionCodesEnabled,
                PaybackCreditStatusUpdateInterval = this.PaybackCreditStatusUpdateInterval,
                PushNotificationEnabled = this.PushNotificationEnabled,
                CallDriverEnabled = this.CallDriverEnabled,
                SMSDriverEnabled = this.SMSDriverEnabled,
                PreferredDriverEnabled = this.PreferredDriverEnabled
            };

            return copySettings;
        }

        /// <summary>
        /// A null settings throws on the first assignment. The transaction is then disposed without
        /// being committed, so nothing is saved.
        /// </summary>
        public void Update(AppSettingsHost settings, Realm realm)
        {
            using (var transaction = realm.BeginWrite())
            {
                ShowAccountBookingOption =  settings.ShowAccountBookingOption;
                CallOnApproachEnabled = settings.CallOnApproachEnabled;
                SMSOnApproachEnabled = settings.SMSOnApproachEnabled;
                CreditCardPaymentGatewayEnabled = settings.CreditCardPaymentGatewayEnabled;
                PreAuthoriseCreditCard = settings.PreAuthoriseCreditCard;
                PromotionCodesEnabled = settings.PromotionCodesEnabled;
                PaybackCreditStatusUpdateInterval = settings.PaybackCreditStatusUpdateInterval;
                PushNotificationEnabled = settings.PushNotificationEnabled;
                CallDriverEnabled = settings.CallDriverEnabled;
                SMSDriverEnabled = settings.SMSDriverEnabled;
                PreferredDriverEnabled = settings.PreferredDriverEnabled;
                // Commit comes after all eleven assignments so the update is stored as a whole. If
                // any step throws first, disposing the transaction discards the partial changes.
                transaction.Commit();
            }
        }
    }
}
