/*
 * Wraps one unsigned integer, set when the store is built and changeable later, and gives it a
 * labelled text form.
 */
namespace Zenvatix.Ccd.SimplHost
{
    public class AnalogPropertyStore : APropertyStore
	{
		uint _value;

		public AnalogPropertyStore(uint value) : base()
		{
			Value = value;
		}

		public uint Value
		{
			get
			{
				return _value;
			}

			set
			{
				_value = value;
			}
		}

		public override string ToString()
		{
			// For a value of 42 this gives "Analog: 42".
			return "Analog: " + Value;
		}
	}
}
