/*
 * Compiles C# source in memory with the v3.5 compiler, keeps the results, then invokes a static
 * method of the built assembly by reflection; Compile must run before RunFnc.
 */
using System;
using System.Collections.Generic;
using System.CodeDom;
using System.CodeDom.Compiler;
using Microsoft.CSharp;

namespace CompileC
{
	public class CD : MarshalByRefObject
	{
		public CompilerResults cr;

		public CD()
		{
		}

		public CompilerErrorCollection Compile(string code)
		{
			Dictionary<String, String> providerOptions = new Dictionary<String, String> { { "CompilerVersion", "v3.5" } };
			CSharpCodeProvider provider = new CSharpCodeProvider(providerOptions);
			CompilerParameters cp = new CompilerParameters(new string[] { });
			cp.GenerateInMemory = true;
			cp.GenerateExecutable = false;
			cp.IncludeDebugInformation = false;
			
			this.cr = provider.CompileAssemblyFromSource(cp, code);
			return this.cr.Errors;
		}

		public object RunFnc(string tName, string fncName, params object[] pars)
		{
			Type type = this.cr.CompiledAssembly.GetType(tName);
			int i;
			int len = pars.Length;
			Type[] ot = new Type[len];
			for (i = 0; i < len; i++)
			{
				// Overload lookup uses each argument's runtime type, so a null argument throws
				// here.
				ot[i] = pars[i].GetType();
			}
			System.Reflection.MethodInfo mInfo = type.GetMethod(fncName, ot);
			// A null target means only static methods can be called.
			return mInfo.Invoke(null, pars);
		}
	}
}
