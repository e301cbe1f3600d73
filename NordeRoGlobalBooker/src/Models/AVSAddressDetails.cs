/*
 * Holds an address as separate string parts, with a deep copy and a check that enough parts are
 * filled in to use it. Clone builds a new instance part by part. ISAVSDetailsComplete decides
 * completeness from Unit or Number plus Street, Suburb, State, PostCode and Country. AddressLine1
 * and AddressLine2 play no part in that check.
 */
using System;

namespace NordeRo.GlobalBooker.Models
{
    public class AVSAddressDetails: ICloneable
    {
        public string Unit { get; set; }

        public string Number { get; set; }

        public string Street{ get; set; }

        public string AddressLine1 { get; set; }

        public string AddressLine2 { get; set; }

        public string Suburb { get; set; }

        public string State { get; set; }

        public string PostCode { get; set; }

        public string Country { get; set; }

        public object Clone()
        {
            AVSAddressDetails clone = new AVSAddressDetails();
            // The null-conditional keeps an unset part null in the copy instead of throwing.
            clone.Unit = this.Unit?.Clone() as string;
            clone.Number = this.Number?.Clone() as string;
            clone.Street = this.Street?.Clone() as string;
            clone.AddressLine1 = this.AddressLine1?.Clone() as string;
            clone.AddressLine2 = this.AddressLine2?.Clone() as string;
            clone.Suburb = this.Suburb?.Clone() as string;
            clone.State = this.State?.Clone() as string;
            clone.PostCode = this.PostCode?.Clone() as string;
            clone.Country = this.Country?.Clone() as string;
            return clone;
        }

        public bool ISAVSDetailsComplete()
        {
            // Starts true when Unit or Number has visible text: Unit "3" with a blank Number gives
            // true. The checks below can only turn it false.
            bool result = !string.IsNullOrWhiteSpace(Unit) || !string.IsNullOrWhiteSpace(Number) || (string.IsNullOrWhiteSpace(Unit) && !string.IsNullOrWhiteSpace(Number));
            if (string.IsNullOrWhiteSpace(Street))
                result = false;
            if (string.IsNullOrWhiteSpace(Suburb))
                result = false;
            if (string.IsNullOrWhiteSpace(State))
                result = false;
            if (string.IsNullOrWhiteSpace(PostCode))
                result = false;
            if (string.IsNullOrWhiteSpace(Country))
                result = false;

            return result;
        }
    }
}
