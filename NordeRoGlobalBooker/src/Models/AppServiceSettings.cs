/*
 * Keeps six service feature flags as a Realm object. Clone returns a new copy that is not attached
 * to any realm, and Update copies every flag from another instance into this one.
 */
using System;
using Newtonsoft.Json;
using Realms;


namespace NordeRo.GlobalBooker.Models
{
    /// <summary>
    /// Preserve on the class and on each property keeps these members from being stripped by the
    /// linker.
    /// </summary>
    [Realms.Preserve(AllMembers = true)]
    public class AppServiceSettings : RealmObject, ICloneable
    {
        [Preserve]
        public bool BookingDestinationOptional { get; set; }

        [Preserve]
        public bool FullDestinationRequired { get; set; }

        [Preserve]
        public bool ShowPostCode { get; set; }

        [Preserve]
        public bool ShowTipOption { get; set; }

        [Preserve]
        public bool ShowGuaranteedService { get; set; }

        [Preserve]
        public bool EstimateFareEnabled { get; set; }

        public Object Clone()
        { 
            return new AppServiceSettings
            {
                BookingDestinationOptional = this.BookingDestinationOptional,
                FullDestinationRequired = this.FullDestinationRequired,
                ShowPostCode = this.ShowPostCode,
                ShowTipOption = this.ShowTipOption,
                ShowGuaranteedService = this.ShowGuaranteedService,
                EstimateFareEnabled = this.EstimateFareEnabled
            };
        }

        /// <summary>
        /// Opens no write transaction itself, so if this object is managed by a Realm, the caller
        /// must already be inside one.
        /// </summary>
        public void Update(AppServiceSettings serviceSettings)
        {
            // A null source leaves every flag as it was.
            if(serviceSettings == null) return;

            BookingDestinationOptional = serviceSettings.BookingDestinationOptional;
            FullDestinationRequired = serviceSettings.FullDestinationRequired;
            ShowPostCode = serviceSettings.ShowPostCode;
            ShowTipOption = serviceSettings.ShowTipOption;
            ShowGuaranteedService = serviceSettings.ShowGuaranteedService;
            EstimateFareEnabled = serviceSettings.EstimateFareEnabled;
        }
    }
}
