using System;
using Crestron.SimplSharp;
using UserModule_SIMPL_HOME_AV_DISTRIBUTION_V4_07;
using Zenvatix.Ccd.SimplHome.Devices;
using Zenvatix.Ccd.SimplHost;

namespace Example
{
    /// <summary>
    /// Plays the SIMPL runtime's part for one AV distribution module in an apartment, with
    /// standard input and output as the link to the home controller. Lines "digital JOIN 0|1" and
    /// "analog JOIN VALUE" set the module's inputs; any other line goes to the link.
    /// </summary>
    public static class Program
	{
		public static void Main()
		{
			ControlModule.GetInstance().Writer = Console.Out;
			UserModuleClass_SIMPL_HOME_AV_DISTRIBUTION_V4_07 module = Start(Console.WriteLine);

			string line;
			while ((line = Console.ReadLine()) != null)
			{
				string[] fields = line.Split(' ');
				try
				{
					if (fields[0] == "digital")
						module.m_DigitalInputList[uint.Parse(fields[1])].Set(fields[2] != "0");
					else if (fields[0] == "analog")
						module.m_AnalogInputList[uint.Parse(fields[1])].Set(ushort.Parse(fields[2]));
					else
						ControlModule.GetInstance().Receive(line);
				}
				catch (Exception e)
				{
					Console.Error.WriteLine("Cannot read '{0}' - {1}", line, e.Message);
				}
			}
		}

		/// <summary>
		/// Creates the apartment and the module, and starts the module as the runtime does; each
		/// output change reaches the host as "output digital|analog JOIN VALUE".
		/// </summary>
		public static UserModuleClass_SIMPL_HOME_AV_DISTRIBUTION_V4_07 Start(Action<string> output)
		{
			ApartmentEndpoint apartment = new ApartmentEndpoint();
			apartment.CreateApartmentEndpoint(1, 100, "1.00", "Apartment", "1.2.1");

			UserModuleClass_SIMPL_HOME_AV_DISTRIBUTION_V4_07 module = new UserModuleClass_SIMPL_HOME_AV_DISTRIBUTION_V4_07("1.2.2", "", CrestronStringEncoding.Ascii);
			module.OutputChanged += (kind, join, value) => output(string.Format("output {0} {1} {2}", kind, join, value));
			module.LogosSplusInitialize();
			module.m_ParameterList[10].Text = "2";
			module.m_ParameterList[11].Text = "AV Distribution";
			module.m_ParameterList[12].Text = "0";
			module.LogosSimplSharpInitialize();
			module.FunctionMain(null);
			return module;
		}
	}
}
