namespace Rational.Test.Ft.Cm
{
	/// <summary>
	/// The operations that a selection list is built for.
	/// </summary>
	public enum CMOperation
	{
		CheckoutUnreserved = 2,
		CheckoutReserved = 3,
		Checkin = 4,
		Remove = 6,
	}

	/// <summary>
	/// The host's command numbers as the provider receives them.
	/// </summary>
	public enum CShpSCCCOMMAND
	{
		Checkout = 1,
		Checkin = 2,
		Add = 4,
		Remove = 5,
	}

	public interface ICMAPI_CPP
	{
	}
}

namespace Rational.Test.Ft.Script
{
}
