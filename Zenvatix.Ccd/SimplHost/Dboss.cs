/*
 * Writes each log message as one line to a replaceable text writer, standard error unless set
 * otherwise. The four level methods differ only in the level word they pass to one shared
 * formatter.
 */
using System;
using System.IO;

namespace Zenvatix.Ccd.SimplHost
{
    /// <summary>
    /// The program's log: one line a message, with its level, class and method.
    /// </summary>
    public class Dboss
	{
		TextWriter _writer = Console.Error;

		/// <summary>
		/// Setting this sends every later line to the new writer. Lines already written stay where
		/// they went.
		/// </summary>
		public TextWriter Writer { get { return _writer; } set { _writer = value; } }

		public void Error(string className, string methodName, string format, params object[] args)
		{
			Write("Error", className, methodName, format, args);
		}

		public void Warning(string className, string methodName, string format, params object[] args)
		{
			Write("Warning", className, methodName, format, args);
		}

		public void Notice(string className, string methodName, string format, params object[] args)
		{
			Write("Notice", className, methodName, format, args);
		}

		public void Debug(string className, string methodName, string format, params object[] args)
		{
			Write("Debug", className, methodName, format, args);
		}

		void Write(string level, string className, string methodName, string format, object[] args)
		{
			// The caller's format and args are expanded first and then placed after "Level
			// Class.Method: ". This gives lines like "Error ControlModule.Receive: Cannot read
			// 'ibinary 100 2'", which the tests search for.
			_writer.WriteLine("{0} {1}.{2}: {3}", level, className, methodName, string.Format(format, args));
		}
	}
}
