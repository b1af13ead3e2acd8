using System;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace ScriptHost
{
	/// <summary>
	/// Does the setup script's part: ScriptHost &lt;Class&gt; &lt;Method&gt; [arg ...] creates
	/// Priveren.InstallUtils.&lt;Class&gt;, calls its public method of that name with the arguments
	/// converted to the parameters' types (missing ones are empty or 0), and prints the return
	/// value, then each ref parameter as name=value.
	/// </summary>
	public static class Program
	{
		[STAThread]
		public static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.Error.WriteLine("usage: ScriptHost <Class> <Method> [arg ...]");
				return 2;
			}

			Type type = typeof(Priveren.InstallUtils.DlgFunctions).Assembly.GetType("Priveren.InstallUtils." + args[0]);
			MethodInfo[] methods = (type == null) ? new MethodInfo[0] :
				type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Where(m => m.Name == args[1]).ToArray();
			if (methods.Length == 0)
			{
				Console.Error.WriteLine("no public method " + args[1] + " in class " + args[0]);
				return 2;
			}
			MethodInfo method = methods.FirstOrDefault(m => m.GetParameters().Length == args.Length - 2) ?? methods[0];

			ParameterInfo[] parameters = method.GetParameters();
			object[] values = new object[parameters.Length];
			for (int i = 0; i < parameters.Length; i++)
			{
				Type paramType = parameters[i].ParameterType.IsByRef ? parameters[i].ParameterType.GetElementType() : parameters[i].ParameterType;
				string strArg = (i + 2 < args.Length) ? args[i + 2] : (paramType == typeof(string) || paramType == typeof(object) ? "" : "0");
				values[i] = Convert.ChangeType(strArg, paramType, CultureInfo.InvariantCulture);
			}

			object instance = method.IsStatic ? null : Activator.CreateInstance(type);
			object result = method.Invoke(instance, values);

			Console.WriteLine(result);
			for (int i = 0; i < parameters.Length; i++)
			{
				if (parameters[i].ParameterType.IsByRef)
					Console.WriteLine(parameters[i].Name + "=" + values[i]);
			}
			return 0;
		}
	}
}
