using System;
using System.Windows.Forms;

namespace HuaweiNet
{
	public class NumericUpDownEx : NumericUpDown
	{
		String unit = "na";

		public NumericUpDownEx()
		{
		}

		public void SetUnit(String u)
		{
			unit = u;
		}

		/// <summary>
		/// Shows the value followed by the unit, e.g. 5 with unit "ms" gives "5 ms".
		/// </summary>
		protected override void UpdateEditText()
		{
			Text = Value + " " + unit;
		}

		/// <summary>
		/// Reads the typed number without the unit, which the base class cannot parse; the base
		/// class then shows the value with the unit again.
		/// </summary>
		protected override void ValidateEditText()
		{
			decimal typed;
			if (Decimal.TryParse(Text.Replace(unit, String.Empty), out typed))
			{
				Value = Math.Max(Minimum, Math.Min(Maximum, typed));
			}
			base.ValidateEditText();
		}
	}
}
