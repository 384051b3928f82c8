using System;
using System.Collections.Generic;
using System.Linq;

namespace QUADETOR.Lib
{
    public class H7_CPlan
    {

        /// <summary>
        /// One plan entry; cnt2, gain2 and vals2 are filled only when AddI merges current
        /// parameters into a U step.
        /// </summary>
        public class Step
        {
            public enum Type
            {
                U, //gain
                Un, //gain  ,Un
                I,
                UI,
            }
            public Type type;
            public int cnt;
            public int cnt2;
            public int gain;
            public int gain2;
            public float[] vals;
            public float[] vals2;
            public bool Fi;
            public int FiCnt;

            /// <summary>
            /// Example for a merged step built by AddU(0, 3, 600, 8, 30) and AddI(1, 4, 3, ...):
            /// "UIFi g:0 cnt:3 cnt2:4 FiCnt:3 v:600.00,8.00,30.00". gain2 and vals2 are not
            /// printed.
            /// </summary>
            public override string ToString()
            {
                string t = "";
                switch (type)
                {
                    case Type.U:
                        t = "U";
                        break;
                    case Type.Un:
                        t = "Un";
                        break;
                    case Type.I:
                        t = "I";
                        break;
                    case Type.UI:
                        t = "UI";
                        break;
                }
                if (Fi)
                {
                    t += "Fi";
                }
                var prms = string.Format("cnt:{0}", cnt);
                if (cnt2 > 0) prms += string.Format(" cnt2:{0}", cnt2);
                if (FiCnt > 0) prms += string.Format(" FiCnt:{0}", FiCnt);
                return string.Format("{0} g:{1} {2} v:{3}", t, gain, prms, string.Join(",", vals.Select(v => { return v.ToString("F2"); })));
            }
        }

        public class Config
        {
            public float TU = 1;
            public float TI = 1;
            public uint gIdU;
            public uint gIdI;

            public uint? MTP;

            public uint? MTPs;
            public float? MultI;

            public uint? MTP_N;

            public uint? MTPs_N;
            public float? MultI_N;
            public float? MT5_N;
            public float? MT5s_N;
            public float? Mult5_N;
            public byte? cType;

            /// <summary>
            /// Restores TU and TI to 1 and sets every nullable member to null; gIdU and gIdI keep
            /// their values.
            /// </summary>
            public void Clear()
            {
                TU = 1;
                TI = 1;
                MTP = null;
                MTPs = null;
                MultI = null;
                MTP_N = null;
                MTPs_N = null;
                MultI_N = null;
                MT5_N = null;
                MT5s_N = null;
                Mult5_N = null;
                cType = null;
            }
        }

        public Config config = new Config();
        public List<Step> steps = new List<Step>();
        public bool promnena;

        /// <summary>
        /// vals is stored by reference, so an array passed explicitly stays shared with the caller.
        /// </summary>
        public void AddU(int gain, int cnt, params float[] vals)
        {
            var step = new Step();
            step.type = Step.Type.U;
            step.cnt = cnt;
            step.gain = gain;
            step.vals = vals;
            steps.Add(step);
        }

        /// <summary>
        /// cnt is fixed at 1; AddI never merges into this step because it looks only for type U.
        /// </summary>
        public void AddUn(int gain, params float[] vals)
        {
            var step = new Step();
            step.type = Step.Type.Un;
            step.cnt = 1;
            step.gain = gain;
            step.vals = vals;
            steps.Add(step);
        }

        /// <summary>
        /// Fi is set only when Ficnt is positive; for example, Ficnt 0 gives Fi false.
        /// </summary>
        public void AddIalone(int gain, int cnt, int Ficnt, params float[] vals)
        {
            var step = new Step();
            step.type = Step.Type.I;
            step.cnt = cnt;
            step.gain = gain;
            step.vals = vals;
            step.Fi = Ficnt > 0;
            step.FiCnt = Ficnt;
            steps.Add(step);
        }

        public void AddI(int gain, int cnt, int Ficnt, params float[] vals)
        {
            foreach (var item in steps)
            {
                if (item.type == Step.Type.U && item.vals2 == null)
                {
                    item.type = Step.Type.UI;
                    item.cnt2 = cnt;
                    item.gain2 = gain;
                    item.vals2 = vals;
                    item.Fi = true;
                    item.FiCnt = Ficnt;
                    return;
                }
            }

            AddIalone(gain, cnt, Ficnt, vals);
        }

    }
}
