using System;
using System.Collections.Generic;
using QUADETOR.Structures.SMP;

namespace QUADETOR.Structures
{
    public class TWeekStatus
    {
        /// <summary>
        /// Per-quantity pass flags; the parameterless constructor starts them all at true, so a
        /// check marks a failure by setting false.
        /// </summary>
        public class OKvalues
        {
            public bool uLL1, uLL2, uLL3;
            public bool uLN1, uLN2, uLN3;
            public bool f;
            public bool UNBuc;
            public bool HarmU, HarmU1, HarmU2, HarmU3;
            public bool uTHD;
            public bool uTHD1, uTHD2, uTHD3;
            public bool flicker;
            public bool flickerPst;

            public OKvalues(bool b) { set(b); }
            public OKvalues() { clear(); }
            /// <summary>
            /// Clearing means resetting every flag to true, not false.
            /// </summary>
            public void clear() { set(true); }
            public void set(bool b)
            {
                uLL1 = uLL2 = uLL3 = uLN1 = uLN2 = uLN3 = f = UNBuc = HarmU = HarmU1 = HarmU2 = HarmU3 =
                uTHD = uTHD1 = uTHD2 = uTHD3 = flicker = flickerPst = b;
            }
        }
        /// <summary>
        /// Výsledný stav PQ za celý týden
        /// </summary>
        public TWeekStatus()
        {
            // NaN marks a result that has not been computed, distinguishing it from a real 0
            // percentage.
            f_vetsinou = float.NaN;
            f_vzdy = float.NaN;
            UNB_vetsinou = float.NaN;
            UNB_vzdy = float.NaN;
            // Three iterations, one per phase; the arrays below are all sized 3.
            for (int i = 0; i < 3; i++)
            {
                U_vzdy[i] = float.NaN;
                U_vetsinou[i] = float.NaN;
                THD[i] = float.NaN;
                Harm[i] = float.NaN;
                flicker[i] = float.NaN;
                // 50 entries per phase, one for each harmonic order slot; all start as NaN like
                // the other results.
                Harm2[i] = new float[50];
                for (int j = 0; j < 50; j++) Harm2[i][j] = float.NaN;
            }
        }
        /// <summary>
        /// Numeric values are fixed explicitly; None is also the default of Vsource.
        /// </summary>
        public enum Esource { PQ = 0, Main = 1, Universal = 2, None = 3 };

        /// <summary>
        /// Použité nastavení kvality
        /// </summary>
        public SmpPqSettings pqSet;

        /// <summary>
        /// Všechny použité nastavení kvality - vícero - poslední složka - průměrem
        /// </summary>
        public List<SmpPqSettings> pqSets;

        /// <summary>
        /// Čas začátku vyhodnocovaného týdnu
        /// </summary>
        public DateTime CasZacatkuTydne;

        /// <summary>
        /// Čas konce vyhodnocovaného týdnu
        /// </summary>
        public DateTime CasKonceTydne;

        /// <summary>
        /// Indikuje zda je daná řádka platná, je prázdná v TableLayoutu
        /// </summary>
        public bool PlatnaData;

        /// <summary>
        /// Stav kvality energie za celý týden
        /// </summary>
        public EPQStatusTydne Status;

        /// <summary>
        /// Počet jednoduchých zpráv
        /// </summary>
        public int PocetMereni;

        /// <summary>
        /// Zda třístupňový parametr PQ.Frequency je v toleranci vždy
        /// </summary>
        public float f_vzdy;

        /// <summary>
        /// Zda třístupňový parametr PQ.Frequency je v toleranci většinou
        /// </summary>
        public float f_vetsinou;

        /// <summary>
        /// Count kept alongside the frequency results.
        /// </summary>
        public int f_count;

        /// <summary>
        /// Zda třístupňový parametr PQ.UNB je v toleranci vždy
        /// </summary>
        public float UNB_vzdy;

        /// <summary>
        /// Zda třístupňový parametr PQ.UNB je v toleranci většinou
        /// </summary>
        public float UNB_vetsinou;

        /// <summary>
        /// Zda třístupňové parametry PQ.ULL123 jsou v toleranci vždy
        /// </summary>
        public float[] U_vzdy = new float[3];

        /// <summary>
        /// Zda třístupňové parametry PQ.ULL123 jsou v toleranci většinou
        /// </summary>
        public float[] U_vetsinou = new float[3];

        /// <summary>
        /// Zda třístupňový parametr PQ.UTHD je v toleranci vždy
        /// </summary>
        public float[] THD = new float[3];

        /// <summary>
        /// Zda třístupňový parametr PQ.UHARM1,2,3 jsou v toleranci vždy
        /// </summary>
        public float[] Harm = new float[3];
        /// <summary>
        /// Indexed by phase then harmonic slot, filled in the constructor.
        /// </summary>
        public float[][] Harm2 = new float[3][];
        public float[] flicker = new float[3];
        /// <summary>
        /// Unlike the other per-phase arrays, flickerPst is not set to NaN in the constructor and
        /// starts at 0.
        /// </summary>
        public float[] flickerPst = new float[3];
        public OKvalues OKv = new OKvalues();

        /// <summary>
        /// Udává, zda výsledek je v toleranci u všech milisekundových zpráv třístupňového parametru PQ.Umean
        /// </summary>
        public bool OK;

        /// <summary>
        /// Udává, zda výsledek je v toleranci u všech 10minutových zpráv třístupňového parametru PQ.Umean
        /// </summary>
        public bool OK100;

        /// <summary>
        /// Typ PQ zprávy z 10minutové zprávy
        /// </summary>
        public uint Period;

        /// <summary>
        /// Zdroj měření PQ.Source
        /// </summary>
        public Esource Vsource = Esource.None;

        /// <summary>
        /// Starts true; a week counts as badly configured until something clears this.
        /// </summary>
        public bool BadConfig = true;
    }
}
