/*
 * Realm-persisted car type keyed by Identifier; Alias produces a short upper-case label from Name.
 * Realm ignores the image enum, so the enum is stored through its integer property. JSON, in turn,
 * skips the integer and sees the enum.
 */
using System;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Realms;
using System.Xml.Serialization;
using Newtonsoft;
using Newtonsoft.Json;
using NordeRo.GlobalBooker;

namespace NordeRo.GlobalBooker.Models
{
    [Realms.Preserve(AllMembers = true)]
    public class CarType : RealmObject, ICloneable
    {
        [PrimaryKey]
        public string Identifier { get; set; }
        public string Name { get; set; }
        public string NMsg { get; set; }
        public bool IsNominated { get; set; }
        public bool ShowOnMainScreen { get; set; }

		[JsonIgnore]
		public int CarTypeImageInt { get; set; }
        /// <summary>
        /// The casts in both directions keep the enum and CarTypeImageInt in step. An integer with
        /// no matching enum member still casts without error.
        /// </summary>
        [Ignored]
        public CarTypeImage CarTypeImage
        {
            get { return (CarTypeImage)CarTypeImageInt; }
            set { this.CarTypeImageInt = (int)value; }
        }
        
        public int? Order { get; set; }
        
        public object Clone()
        {
            return new CarType()
            {
                Identifier = this.Identifier?.Clone() as string,
                Name = this.Name?.Clone() as string,
                NMsg = this.NMsg?.Clone() as string,
                ShowOnMainScreen = this.ShowOnMainScreen,
                CarTypeImage = this.CarTypeImage,
                Order = this.Order
            };
        }

        /// <summary>
        /// A name of at most 10 trimmed characters is returned whole. A longer multi-word name
        /// keeps only its first two words, each cut to 10 characters. A longer single word is cut
        /// to 10 characters. For example, Premium Sedan Plus gives PREMIUM SEDAN,
        /// Wheelchairaccessible gives WHEELCHAIR, and a blank name gives an empty string.
        /// </summary>
        public string Alias()
        {
            if(string.IsNullOrWhiteSpace(this.Name))
                return "";

            int maxSize = 10;

            if (this.Name.Trim().Length <= maxSize)
                return this.Name.Trim().ToUpper();

            var words = this.Name.Trim().Split(' ');

            if (words.Length > 1)
            {
                return (
                    (words[0].Length > maxSize ? words[0].Substring(0, maxSize) : words[0])
                    + " "
                    + (words[1].Length > maxSize ? words[1].Substring(0, maxSize) : words[1])
                    ).ToUpper();
            }
            else
            {
                return this.Name.Trim()?.Substring(0, maxSize).ToUpper();
            }
        }
    }
}
