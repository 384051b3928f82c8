/*
 * Builds a statistics report for one measurement and date range. The constructor creates the
 * designer layout, stores both parameters, asks EnvisFacade.Instance for the report data and binds
 * each statistic cell's Text to a named column of that data. The voltage rows show max, average
 * and min across seven columns, while the three THD rows bind only their first three cells.
 */
using DevExpress.XtraReports.UI;
using QUADETOR.Types;

namespace ENVIS.Facade
{
    public partial class ReportRetisStats : XtraReport
    {
        /// <summary>
        /// Read-only with no setter; the backing field is set once in the constructor.
        /// </summary>
        public DateRange dateRange { get { return _dateRange; } }
        public int measId { get { return _measId; } }

        private DateRange _dateRange;
        private int _measId;

        /// <summary>
        /// The order matters here. InitializeComponent must run first because it creates the cells
        /// bound below, and both fields must be set before the facade call, which reads them
        /// through the properties.
        /// </summary>
        public ReportRetisStats(DateRange dr, int measId)
        {
            InitializeComponent();

            this._dateRange = dr;
            this._measId = measId;

            // Every binding below uses this same object, so each column name passed as the third
            // argument must exist in whatever this call returns.
            this.DataSource = EnvisFacade.Instance.RetisReportByDateAndMeasure(this.dateRange, this.measId);

            // The prefix picks the row: avg_ goes to the a row, max_ to mx and min_ to mi. For
            // example, avg_uLL2 fills the sixth cell of the second table row.
            this.xrTableCell_a_uLN1.DataBindings.Add("Text", this.DataSource, "avg_uLN1");
            this.xrTableCell_a_uLN2.DataBindings.Add("Text", this.DataSource, "avg_uLN2");
            this.xrTableCell_a_uLN3.DataBindings.Add("Text", this.DataSource, "avg_uLN3");
            this.xrTableCell_a_uLN4.DataBindings.Add("Text", this.DataSource, "avg_uLN4");
            this.xrTableCell_a_uLL1.DataBindings.Add("Text", this.DataSource, "avg_uLL1");
            this.xrTableCell_a_uLL2.DataBindings.Add("Text", this.DataSource, "avg_uLL2");
            this.xrTableCell_a_uLL3.DataBindings.Add("Text", this.DataSource, "avg_uLL3");

            this.xrTableCell_mx_uLN1.DataBindings.Add("Text", this.DataSource, "max_uLN1");
            this.xrTableCell_mx_uLN2.DataBindings.Add("Text", this.DataSource, "max_uLN2");
            this.xrTableCell_mx_uLN3.DataBindings.Add("Text", this.DataSource, "max_uLN3");
            this.xrTableCell_mx_uLN4.DataBindings.Add("Text", this.DataSource, "max_uLN4");
            this.xrTableCell_mx_uLL1.DataBindings.Add("Text", this.DataSource, "max_uLL1");
            this.xrTableCell_mx_uLL2.DataBindings.Add("Text", this.DataSource, "max_uLL2");
            this.xrTableCell_mx_uLL3.DataBindings.Add("Text", this.DataSource, "max_uLL3");

            this.xrTableCell_mi_uLN1.DataBindings.Add("Text", this.DataSource, "min_uLN1");
            this.xrTableCell_mi_uLN2.DataBindings.Add("Text", this.DataSource, "min_uLN2");
            this.xrTableCell_mi_uLN3.DataBindings.Add("Text", this.DataSource, "min_uLN3");
            this.xrTableCell_mi_uLN4.DataBindings.Add("Text", this.DataSource, "min_uLN4");
            this.xrTableCell_mi_uLL1.DataBindings.Add("Text", this.DataSource, "min_uLL1");
            this.xrTableCell_mi_uLL2.DataBindings.Add("Text", this.DataSource, "min_uLL2");
            this.xrTableCell_mi_uLL3.DataBindings.Add("Text", this.DataSource, "min_uLL3");

            // The THD rows appear in the table as max, average, min, although their fields are
            // named xrTableRow1, xrTableRow3 and xrTableRow2.
            this.xrTableCell_mx_uTHD1.DataBindings.Add("Text", this.DataSource, "max_uTHD1");
            this.xrTableCell_mx_uTHD2.DataBindings.Add("Text", this.DataSource, "max_uTHD2");
            this.xrTableCell_mx_uTHD3.DataBindings.Add("Text", this.DataSource, "max_uTHD3");

            this.xrTableCell_a_uTHD1.DataBindings.Add("Text", this.DataSource, "avg_uTHD1");
            this.xrTableCell_a_uTHD2.DataBindings.Add("Text", this.DataSource, "avg_uTHD2");
            this.xrTableCell_a_uTHD3.DataBindings.Add("Text", this.DataSource, "avg_uTHD3");

            this.xrTableCell_mi_uTHD1.DataBindings.Add("Text", this.DataSource, "min_uTHD1");
            this.xrTableCell_mi_uTHD2.DataBindings.Add("Text", this.DataSource, "min_uTHD2");
            this.xrTableCell_mi_uTHD3.DataBindings.Add("Text", this.DataSource, "min_uTHD3");
        }
    }
}
