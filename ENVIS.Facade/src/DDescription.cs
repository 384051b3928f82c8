/*
 * Identifies one result column by its measurement record, quantity setting and currency text;
 * ToString joins the three with spaces, and CurID is not set here.
 */
using ENVIS.Model;

namespace ENVIS.Facade
{
    public class DDescription
    {
        public SmpMeasNameDB Record;
        public QuantSetting Quantity;
        public string MoneyS;
        public int CurID;

        public DDescription(SmpMeasNameDB Record, QuantSetting Quantity, string MoneyS)
        {
            this.Record = Record;
            this.Quantity = Quantity;
            this.MoneyS = MoneyS;
        }

        public override string ToString()
        {
            return Record.ToString() + " " + Quantity.ToString() + " " + MoneyS;
        }
    }
}
