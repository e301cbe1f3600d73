/*
 * Holds a contact list together with the data stamp of the response it came from. The constructor
 * and Update copy the data and the stamp only when the response's InSync is No. Any other code
 * leaves the fields null after construction, or unchanged after Update.
 */
using System.Collections.Generic;
using NordeRo.GlobalBooker.ResponseData;

namespace NordeRo.GlobalBooker.Models {
	public class TrackMyTaxiContacts {

		public string DataStamp { get; set; }

		public List<TrackMyTaxiData> Contacts { get; set; }

		public TrackMyTaxiContacts() { }

		public TrackMyTaxiContacts(DataStampedResponse<List<TrackMyTaxiData>> contacts) {

			if (contacts.InSync == DataStampedResponse<List<TrackMyTaxiData>>.InSyncCode.No) {

				this.DataStamp = contacts.DataStamp?.Clone() as string;
				this.Contacts = contacts?.Data;
			}

		}
		public void Update(DataStampedResponse<List<TrackMyTaxiData>> contacts) {

			if (contacts.InSync == DataStampedResponse<List<TrackMyTaxiData>>.InSyncCode.No) {

				this.DataStamp = contacts.DataStamp?.Clone() as string;
				this.Contacts = contacts?.Data;
			}

		}

	}

}
