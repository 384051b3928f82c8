using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ENVIS.Model
{
	/// <summary>Small helpers the stores call as extension methods.</summary>
	internal static class ModelExtensions
	{
		/// <summary>string.Format with the string as the format.</summary>
		public static string FormatWith(this string format, params object[] args)
		{
			return string.Format(format, args);
		}

		/// <summary>The text with every character a file name can't hold replaced by '_'.</summary>
		public static string CorrectFileName(this string name)
		{
			if (name == null)
				return null;
			var bad = Path.GetInvalidFileNameChars().Concat(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }).ToArray();
			char[] c = name.ToCharArray();
			for (int i = 0; i < c.Length; i++)
				if (Array.IndexOf(bad, c[i]) >= 0)
					c[i] = '_';
			return new string(c);
		}

		/// <summary>
		/// Integer ranges merged where they overlap or touch, in ascending order; reversed pairs
		/// count as their swapped form.
		/// </summary>
		public static IEnumerable<(int, int)> RangesFuse(this IEnumerable<(int, int)> ranges)
		{
			var l = ranges.Select(a => a.Item1 <= a.Item2 ? a : (a.Item2, a.Item1)).OrderBy(a => a.Item1).ToList();
			var ret = new List<(int, int)>();
			foreach (var r in l)
			{
				if (ret.Count > 0 && r.Item1 <= ret[ret.Count - 1].Item2 + 1)
				{
					var last = ret[ret.Count - 1];
					ret[ret.Count - 1] = (last.Item1, Math.Max(last.Item2, r.Item2));
				}
				else
					ret.Add(r);
			}
			return ret;
		}
	}
}
