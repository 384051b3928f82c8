/*
 * Times code blocks and gathers statistics for each numbered slot. SW.Start creates a stopwatch
 * tied to one entry of FuncStats.Stats, which holds 1000 slots, and raises that slot's Running
 * count. Disposing the SW stops the stopwatch and adds the elapsed ticks to the slot's count, min,
 * max and sum. An hourly timer writes every slot that has data to the debug log and then resets
 * it. When debug logging is off, Start returns null, so a using block around it times nothing.
 */
using System.Diagnostics;
using System.Linq;
using System.Text;
using log4net;

namespace QUADETOR.Lib
{
	public class SW : System.IDisposable {
		private static readonly ILog log = LogManager.GetLogger(typeof(SW));
		public static bool IsDebugEnabled = true;
		private Stopwatch sw;
		private FuncStats? fs;

		private SW(int i){
			this.sw = Stopwatch.StartNew();
			// The index must be 0 to 999, or the array access throws.
			this.fs = FuncStats.Stats[i];
			this.fs?.Start();
		}

		private SW(int i, string Name){
			this.sw = Stopwatch.StartNew();
			this.fs = FuncStats.Stats[i];
			if(this.fs != null)
			{
				this.fs.Name = Name;
				this.fs.Start();
			}
		}

		public void Dispose() {
			sw.Stop();
			fs?.Finish(sw);
		}

		public static SW? Start(int i) => !IsDebugEnabled ? null : new SW(i);
		public static SW? Start(int i, string Name) => !IsDebugEnabled ? null : new SW(i, Name);
		/// <summary>Times a block without a statistics slot (the online service's database loops call it so).</summary>
		public static SW? Start() => !IsDebugEnabled ? null : new SW();
		public static SW? Start(string Name) => !IsDebugEnabled ? null : new SW();

		private SW(){
			this.sw = Stopwatch.StartNew();
		}
	}

	public class FuncStats {
		private static readonly ILog log = LogManager.GetLogger(typeof(FuncStats));

		static FuncStats() {
			int c = 1000;
			Stats = new FuncStats[c];
			for(int n = 0; n < c; n++)
				Stats[n] = new FuncStats();
			// The timer first fires after one hour (60*60*1000 ms) and then repeats hourly.
			t = new System.Threading.Timer(WriteToLog, null, 60 * 60 * 1000, 60 * 60 * 1000);
			SW.IsDebugEnabled = log.IsDebugEnabled;
		}

		public string? Name;

		public int Cnt;
		public long Min;
		public long Max;
		public long Sum;
		public System.DateTime MaxTime;
		public int Running;

		public static FuncStats[] Stats;
		private static System.Threading.Timer t;

		/// <summary>
		/// Min starts at long.MaxValue so that the first finished run always replaces it.
		/// </summary>
		public FuncStats() => Min = long.MaxValue;

		internal void Start() {
			lock (this) {
				Running++;
			}
		}

		internal void Finish(Stopwatch sw) {
			// The lock keeps the counters consistent when Finish runs on several threads or
			// alongside AddToSB.
			lock (this){
				Running--;
				var name = Name;
				if(name == null)
				{
					// When no name was set, one is built once from a stack frame's method
					// signature and kept.
					var frame = 1;
					var method = new StackTrace(false).GetFrame(frame)!.GetMethod();
					Name = name = method!.DeclaringType!.FullName + "." + method.Name + "(" + string.Join(", ", method.GetParameters().Select(a => a.ParameterType.Name + " " + a.Name)) + ")";
				}
				var t = sw.ElapsedTicks;
				if(t < Min)
					Min = t;
				if(t > Max) {
					Max = t;
					MaxTime = System.DateTime.Now;
				}
				Sum += t;
				Cnt++;
			}
		}

		private static void WriteToLog(object? state) {
			// Reloads the flag from the logger on each tick, so a change in log level affects
			// later Start calls.
			if(SW.IsDebugEnabled = log.IsDebugEnabled) {
				StringBuilder sb = new StringBuilder();
				sb.AppendLine("Stats:");
				var cnt = Stats.Length;
				for(int i = 0; i < cnt; i++)
					Stats[i].AddToSB(sb, i);
				// The header alone, "Stats:" plus a newline, is under 10 characters, so the log is
				// written only if some slot added a line.
				if(sb.ToString().Length > 10)
					log.Debug(sb.ToString());
			}
		}

		private void AddToSB(StringBuilder sb, int id) {
			long min = 0, max = 0, sum = 0;
			int cnt, running = 0;
			System.DateTime t = System.DateTime.MinValue;
			// Copies and resets the counters under the lock, so the next period starts fresh.
			// Running is not reset, because blocks still in progress will call Finish.
			lock (this){
				if(this.Cnt > 0){
					cnt = this.Cnt;
					min = this.Min;
					max = this.Max;
					sum = this.Sum;
					t = MaxTime;
					running = Running;
					this.Cnt = 0;
					this.Max = 0;
					this.Sum = 0;
					this.Min = long.MaxValue;
				} else
					cnt = 0;
			}
			if(cnt > 0)
				sb.AppendLine(Name == null
					? "Empty"
					: running == 0
						? $"[{id}] {Name}: {cnt}x, {sum / 10000}, {min / 10000}, {sum / cnt / 10000}, {max / 10000}, {t}"
						: $"[{id}] {Name}: {cnt}x, {sum / 10000}, {min / 10000}, {sum / cnt / 10000}, {max / 10000}, {t},run: {running}");
		}

		/// <summary>
		/// Reads the counters without the lock and without resetting them.
		/// </summary>
		public override string ToString() => Name == null ? "Empty" : Cnt == 0 ? $"{Name}: 0x, run:{Running}" : $"{Name}: {Cnt}x, {Sum / 10000}, {Min / 10000}, {Sum / Cnt / 10000}, {Max / 10000}, {MaxTime}";
	}
}
