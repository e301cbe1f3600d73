using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using NordeRo.GlobalBooker.Interfaces;
using NordeRo.GlobalBooker.PaymentServices.BPoint;
using NordeRo.GlobalBooker.PaymentServices.LORRIRIA;
using NordeRo.GlobalBooker.Utils.Encryption;

namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// A card payment gateway of a service area, as the booking service sends it: its identity,
    /// its address and credentials, and the card types it takes.
    /// </summary>
    public class PaymentGatewaySettings : ICloneable
    {
        private IPaymentGateway _gatewayService;

        public string Identifier { get; set; }

        public string GlobalIdentifier { get; set; }

        /// <summary>
        /// Also names the gateway service: "BPoint" or "LORRIRIA".
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The gateway's address as sent, read through DecryptedURL.
        /// </summary>
        public string URL { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string MerchantNumber { get; set; }

        public bool IsActive { get; set; }

        /// <summary>
        /// The gateway checks the card holder's billing address.
        /// </summary>
        public bool AVSEnabled { get; set; }

        public List<string> AcceptedCardTypes { get; set; }

        public bool GatewayCardEnabled { get; set; }

        public string GatewayCardName { get; set; }

        public int GatewayCardMaxLength { get; set; }

        /// <summary>
        /// The settings arrive unencrypted, so the unencrypted logic is used.
        /// </summary>
        [JsonIgnore]
        public IEncryptionLogic EncryptionLogic => new UnencryptedLogic();

        [JsonIgnore]
        public string DecryptedURL => EncryptionLogic.Decrypt(URL);

        /// <summary>
        /// Built on first use from Name; null for a gateway the app does not know.
        /// </summary>
        [JsonIgnore]
        public IPaymentGateway GatewayService
        {
            get
            {
                if (_gatewayService == null)
                {
                    switch (Name)
                    {
                        case "BPoint":
                            _gatewayService = new BPointPaymentService(DecryptedURL, UserName, Password, MerchantNumber);
                            break;
                        case "LORRIRIA":
                            _gatewayService = new LORRIRIAPaymentService(DecryptedURL, MerchantNumber, GatewayCardEnabled, GatewayCardName, GatewayCardMaxLength);
                            break;
                    }
                }
                return _gatewayService;
            }
        }

        /// <summary>
        /// The copy builds its own gateway service.
        /// </summary>
        public object Clone()
        {
            return new PaymentGatewaySettings
            {
                Identifier = Identifier?.Clone() as string,
                GlobalIdentifier = GlobalIdentifier?.Clone() as string,
                Name = Name?.Clone() as string,
                URL = URL?.Clone() as string,
                UserName = UserName?.Clone() as string,
                Password = Password?.Clone() as string,
                MerchantNumber = MerchantNumber?.Clone() as string,
                IsActive = IsActive,
                AVSEnabled = AVSEnabled,
                AcceptedCardTypes = AcceptedCardTypes == null ? null : new List<string>(AcceptedCardTypes),
                GatewayCardEnabled = GatewayCardEnabled,
                GatewayCardName = GatewayCardName?.Clone() as string,
                GatewayCardMaxLength = GatewayCardMaxLength
            };
        }
    }
}
