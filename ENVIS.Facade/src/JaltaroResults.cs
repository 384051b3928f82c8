/*
 * Carries the output of MoneyEnergyCalc.Calc: time-sorted rows, the totals row, their
 * descriptions, and the quantities and records with or without data.
 */
using ENVIS.Model;
using System.Collections.Generic;

namespace ENVIS.Facade
{
    public class JaltaroResults
    {
        public DRow[] Values;
        public DRow Total;
        public List<DDescription> descs;
        public List<QuantSetting> quantsEx;
        public bool noIntervals;
        public bool noSubintervals;
        public List<SmpMeasNameDB> recs;
        public List<SmpMeasNameDB> noDataRecs;
    }
}
