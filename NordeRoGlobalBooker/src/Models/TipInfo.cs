/*
 * Holds one tip option that can be copied whole, overwritten from another instance, or compared,
 * with equality based on tip type and amount.
 */
using System;

namespace NordeRo.GlobalBooker.Models
{
	public class TipInfo : ICloneable, IEquatable<TipInfo>
	{
		public string Identifier { get; set; }
		public string Name { get; set; }
		public int Amount { get; set; }
		public TipType TipType { get; set; }

        public object Clone()
        {
			TipInfo other = new TipInfo();
			other.Identifier = this.Identifier?.Clone() as string;
			other.Name = this.Name?.Clone() as string;
			other.Amount = this.Amount;
			other.TipType = this.TipType;

			return other;
		}

		public void Update(TipInfo tipInfo)
		{
			// A null source leaves this instance unchanged.
			if(null == tipInfo)
			{
				return;
			}

			this.Identifier = tipInfo.Identifier?.Clone() as string;
			this.Name = tipInfo.Name?.Clone() as string;
			this.Amount = tipInfo.Amount;
			this.TipType = tipInfo.TipType;
		}

		public bool Equals(TipInfo other)
		{
			// Identifier and Name are ignored here, so two tips with the same type and amount
			// count as equal even when their names differ.
			return null != other && ((object)other == (object)this || (other.TipType == this.TipType && other.Amount == this.Amount));
		}
    }
}
