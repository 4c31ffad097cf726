// Stand-in for the Crestron SIMPL# SDK (Crestron.SimplSharp), which no registry serves.
// Only the members that the module and the library call are here.
using System.Threading;

namespace Crestron.SimplSharp
{
	public enum CrestronStringEncoding
	{
		Ascii
	}

	/// <summary>
	/// A string as SIMPL+ hands it to SIMPL#.
	/// </summary>
	public class SimplSharpString
	{
		readonly string _value;

		public SimplSharpString(string value)
		{
			_value = value ?? string.Empty;
		}

		public static implicit operator SimplSharpString(string value)
		{
			return new SimplSharpString(value);
		}

		public override string ToString()
		{
			return _value;
		}
	}

	public class CCriticalSection
	{
	}

	public class CEvent
	{
		readonly AutoResetEvent _event = new AutoResetEvent(false);

		public void Close() { _event.Dispose(); }
		public bool Reset() { return _event.Reset(); }
		public bool Set() { return _event.Set(); }
		public bool Wait(int timeOutInMs) { return _event.WaitOne(timeOutInMs); }
	}

	public class CMutex
	{
		readonly Mutex _mutex = new Mutex();

		public void Close() { _mutex.Dispose(); }
		public void ReleaseMutex() { _mutex.ReleaseMutex(); }
		public bool WaitForMutex() { return _mutex.WaitOne(); }
	}
}
