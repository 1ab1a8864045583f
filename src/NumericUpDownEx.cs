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
	}
}
