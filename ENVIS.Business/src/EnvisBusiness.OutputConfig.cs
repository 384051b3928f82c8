using System;
using ENVIS.Model;
using QUADETOR.Structures.SMP;

namespace ENVIS.Business
{
	public partial class EnvisBusiness
	{
		/// <summary>
		/// Looks up or saves the input, the outputs and the events of an output configuration
		/// first, so the configuration itself is matched and saved with references to stored
		/// parts, as AddConfigs does with the multipliers of the install configuration. The
		/// caller's parts are put back afterwards.
		/// </summary>
		private SmpOutputConfigDB AddOutputConfig(SmpOutputConfigDB outputConfig)
		{
			if (outputConfig == null) return null;
			var input = outputConfig.Input;
			var vystup = outputConfig.Vystup;
			var udalost = outputConfig.Udalost;

			if (input != null)
				outputConfig.Input = (SmpInputConfig)AddObjectByParentAndThisType(input);
			if (vystup != null)
			{
				var v = (SmpOutputConfigVystup[])vystup.Clone();
				for (int i = 0; i < v.Length; i++) v[i] = (SmpOutputConfigVystup)AddObjectByParentAndThisType(v[i]);
				outputConfig.Vystup = v;
			}
			if (udalost != null)
			{
				var u = (SmpOutputConfigUdalost[][])udalost.Clone();
				for (int i = 0; i < u.Length; i++)
				{
					if (u[i] == null) continue;
					u[i] = (SmpOutputConfigUdalost[])u[i].Clone();
					for (int j = 0; j < u[i].Length; j++) u[i][j] = (SmpOutputConfigUdalost)AddObjectByParentAndThisType(u[i][j]);
				}
				outputConfig.Udalost = u;
			}

			var ret = (SmpOutputConfigDB)AddObjectByParentAndThisType(outputConfig);
			outputConfig.Input = input;
			outputConfig.Vystup = vystup;
			outputConfig.Udalost = udalost;
			return ret;
		}
	}
}
