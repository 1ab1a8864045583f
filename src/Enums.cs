/*
 * Settings keep AccessMethod and CellIdFormatting as these ints.
 */
namespace HuaweiNet
{
	public enum AccessMethod
	{
		Token,
		Login
	}

	public enum CellIdFormatting
	{
		Hexadecimal,
		Decimal
	}

	public enum ControlResponse
	{
		Successful,
		WebException,
		LoginBlocked
	}
}
