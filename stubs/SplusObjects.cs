// Stand-in for the Crestron SIMPL+ runtime (Crestron.Logos.SplusObjects), which no registry serves.
// It does the host's part for a compiled module: an input that the host sets runs its handlers,
// an output keeps its value and tells the host of each change, a parameter holds what the host
// sets. Handlers run at once on the caller's thread.
using System;
using System.Collections.Generic;
using Crestron.SimplSharp;

namespace Crestron.Logos.SplusObjects
{
	public abstract class SplusObject
	{
		readonly string _instanceName;

		public Dictionary<uint, DigitalInput> m_DigitalInputList = new Dictionary<uint, DigitalInput>();
		public Dictionary<uint, AnalogInput> m_AnalogInputList = new Dictionary<uint, AnalogInput>();
		public Dictionary<uint, DigitalOutput> m_DigitalOutputList = new Dictionary<uint, DigitalOutput>();
		public Dictionary<uint, AnalogOutput> m_AnalogOutputList = new Dictionary<uint, AnalogOutput>();
		public Dictionary<uint, SplusParameter> m_ParameterList = new Dictionary<uint, SplusParameter>();

		public SplusStructureBase NVRAM;

		/// <summary>
		/// Tells the host of each output change: "digital" or "analog", the join and the new value.
		/// </summary>
		public event Action<string, uint, int> OutputChanged;

		protected SplusObject(string InstanceName, string ReferenceID, CrestronStringEncoding nEncodingType)
		{
			_instanceName = InstanceName;
		}

		public abstract object FunctionMain(object __obj__);
		public abstract void LogosSplusInitialize();
		public abstract void LogosSimplSharpInitialize();

		public string GetSymbolInstanceName() { return _instanceName; }

		protected SplusExecutionContext SplusThreadStartCode(SignalEventArgs args) { return new SplusExecutionContext(); }
		protected SplusExecutionContext SplusSimplSharpDelegateThreadStartCode() { return new SplusExecutionContext(); }
		protected SplusExecutionContext SplusFunctionMainStartCode() { return new SplusExecutionContext(); }

		protected void ObjectCatchHandler(Exception e)
		{
			Console.Error.WriteLine("{0}: {1}", _instanceName, e);
		}

		protected void ObjectFinallyHandler() { }
		protected void ObjectFinallyHandler(SignalEventArgs args) { }

		internal void ReportOutput(string kind, uint join, int value)
		{
			Action<string, uint, int> handler = OutputChanged;
			if (handler != null)
				handler(kind, join, value);
		}
	}

	public class SplusExecutionContext
	{
		public int SourceCodeLine { get; set; }
	}

	public class SignalEventArgs : EventArgs
	{
		public SignalEventArgs(int arrayIndex) { ArrayIndex = arrayIndex; }
		public int ArrayIndex { get; private set; }
	}

	public static class Functions
	{
		public static int GetLastModifiedArrayIndex(SignalEventArgs args) { return args.ArrayIndex; }
	}

	/// <summary>
	/// Slots are numbered from 1 to the size.
	/// </summary>
	public class InOutArray<T>
	{
		readonly T[] _items;

		public InOutArray(int size, SplusObject owner) { _items = new T[size + 1]; }

		public T this[uint index] { get { return _items[index]; } set { _items[index] = value; } }
	}

	public class InputChangeHandlerWrapper
	{
		readonly Func<object, object> _handler;

		public InputChangeHandlerWrapper(Func<object, object> handler, bool runOnOwnThread) { _handler = handler; }

		internal void Run(SignalEventArgs args) { _handler(args); }
	}

	public abstract class SplusInput
	{
		readonly int _arrayIndex;

		protected SplusInput(uint join, uint arrayBase) { _arrayIndex = (int)(join - arrayBase + 1); }

		protected void Run(List<InputChangeHandlerWrapper> handlers)
		{
			foreach (InputChangeHandlerWrapper handler in handlers)
				handler.Run(new SignalEventArgs(_arrayIndex));
		}
	}

	public class DigitalInput : SplusInput
	{
		bool _value;

		public List<InputChangeHandlerWrapper> OnDigitalPush = new List<InputChangeHandlerWrapper>();
		public List<InputChangeHandlerWrapper> OnDigitalRelease = new List<InputChangeHandlerWrapper>();

		public DigitalInput(uint join, uint arrayBase, SplusObject owner) : base(join, arrayBase) { }

		/// <summary>
		/// Set by the host: a rise runs the push handlers, a fall the release handlers.
		/// </summary>
		public void Set(bool value)
		{
			if (value == _value)
				return;
			_value = value;
			Run(value ? OnDigitalPush : OnDigitalRelease);
		}
	}

	public class AnalogInput : SplusInput
	{
		public List<InputChangeHandlerWrapper> OnAnalogChange = new List<InputChangeHandlerWrapper>();

		public AnalogInput(uint join, uint arrayBase, SplusObject owner) : base(join, arrayBase) { }

		public ushort UshortValue { get; private set; }

		/// <summary>
		/// Set by the host: the change handlers run each time.
		/// </summary>
		public void Set(ushort value)
		{
			UshortValue = value;
			Run(OnAnalogChange);
		}
	}

	public class DigitalOutput
	{
		readonly uint _join;
		readonly SplusObject _owner;
		int _value;

		public DigitalOutput(uint join, SplusObject owner) { _join = join; _owner = owner; }

		public int Value { get { return _value; } set { _value = value; _owner.ReportOutput("digital", _join, value); } }
	}

	public class AnalogOutput
	{
		readonly uint _join;
		readonly SplusObject _owner;
		ushort _value;

		public AnalogOutput(uint join, SplusObject owner) { _join = join; _owner = owner; }

		public ushort Value { get { return _value; } set { _value = value; _owner.ReportOutput("analog", _join, value); } }
	}

	/// <summary>
	/// A parameter holds the text that the host sets.
	/// </summary>
	public abstract class SplusParameter
	{
		public string Text { get; set; }
	}

	public class UShortParameter : SplusParameter
	{
		public UShortParameter(uint number, SplusObject owner) { }

		public ushort Value { get { return ushort.Parse(Text ?? "0"); } }
	}

	public class StringParameter : SplusParameter
	{
		public StringParameter(uint number, SplusObject owner) { }

		public SimplSharpString ToSimplSharpString() { return new SimplSharpString(Text); }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class SplusStructAttribute : Attribute
	{
		public SplusStructAttribute(int size, bool isNvram, bool isStruct) { }
	}

	public class SplusStructureBase
	{
		public SplusStructureBase(SplusObject __caller__) { }

		public void PopulateCustomAttributeList(bool populate) { }
	}
}
