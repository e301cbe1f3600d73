/*
 * Holds a driver's details as a Realm object; the photo bytes carry Realms.Ignored, so only the
 * DriverPhotoExists flag is stored with the record. Clone builds a detached copy field by field,
 * and Update overwrites this instance in place from another driver.
 */
using System;

namespace NordeRo.GlobalBooker.Models {
	public class Driver : Realms.RealmObject, ICloneable {
		public string DriverContactNumber { get; set; }
		public string DriverName { get; set; }
		public bool DriverPhotoExists { get; set; }
		[Realms.Ignored]
		public byte[] DriverPhoto { get; set; }
		public string DriverIdentifier { get; set; }
		public int AverageRating { get; set; }
		public int DriverNumber { get; set; }
		public string DriverTaxiLicenceNumber { get; set; }

		public object Clone() {
			var driver = new Driver();

			driver.DriverContactNumber = this.DriverContactNumber?.Clone() as string;
			driver.DriverName = this.DriverName?.Clone() as string;
			driver.DriverPhotoExists = this.DriverPhotoExists;
			driver.DriverIdentifier = this.DriverIdentifier?.Clone() as string;
			driver.AverageRating = this.AverageRating;
			driver.DriverNumber = this.DriverNumber;
			driver.DriverPhoto = this.DriverPhoto?.Clone() as byte[];
			driver.DriverTaxiLicenceNumber = this.DriverTaxiLicenceNumber?.Clone() as string;

			return driver;
		}

		/// <summary>
		/// Reads driver.DriverNumber before copying, so a null argument throws here.
		/// </summary>
		public void Update(Driver driver) {
			var isDifferentDriver = this.DriverNumber != driver.DriverNumber;

			this.DriverContactNumber = driver.DriverContactNumber?.Clone() as string;
			this.DriverName = driver.DriverName?.Clone() as string;
			this.DriverPhotoExists = driver.DriverPhotoExists;
			this.DriverIdentifier = driver.DriverIdentifier?.Clone() as string;
			this.AverageRating = driver.AverageRating;
			this.DriverNumber = driver.DriverNumber;
			// The photo is replaced only when the driver number changes or none is held yet. For
			// example, an update for the same driver number with a null photo keeps the existing
			// cached photo.
			if (isDifferentDriver || this.DriverPhoto == null) this.DriverPhoto = driver.DriverPhoto?.Clone() as byte[];
			this.DriverTaxiLicenceNumber = driver.DriverTaxiLicenceNumber?.Clone() as string;
			
		}



	}
}
