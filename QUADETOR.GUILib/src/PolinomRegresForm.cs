/*
 * Reads (x, y) pairs typed into a grid and fits a polynomial of degree 1 to 5 with Fit. It prints
 * the coefficients from a0 upward, or the Error text when no fit is found. Fit builds the normal
 * equations as an augmented matrix and solves them by Gauss-Jordan elimination with partial
 * pivoting.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace QUADETOR.GUILib
{
    /// <summary>
    /// Polynomial regression of measured pairs (x, y), e.g. device readings against the reference:
    /// least-squares coefficients a0..an of y = a0 + a1·x + ... + an·xⁿ for the chosen degree.
    /// </summary>
    public class PolinomRegresForm : XtraForm
    {
        DataGridView grid;
        SpinEdit seDegree;
        MemoEdit memoResult;

        public PolinomRegresForm()
        {
            InitializeComponent();
        }

        /// <summary>Least-squares coefficients of degree n (normal equations, Gauss elimination); null when they cannot be found.</summary>
        public static double[] Fit(double[] x, double[] y, int n)
        {
            int m = n + 1;
            // Needs at least degree + 1 points, e.g. three for a quadratic.
            if (x.Length < m)
                return null;
            // Row i holds Σx^(i+j) in column j and Σy·x^i in the last column. For (0,1), (1,3),
            // (2,5) at degree 1 that is [3 3 | 9] and [3 5 | 13], which solves to a0 = 1, a1 = 2.
            double[,] a = new double[m, m + 1];
            for (int i = 0; i < m; i++)
            {
                for (int j = 0; j < m; j++)
                    for (int k = 0; k < x.Length; k++)
                        a[i, j] += Math.Pow(x[k], i + j);
                for (int k = 0; k < x.Length; k++)
                    a[i, m] += y[k] * Math.Pow(x[k], i);
            }
            for (int c = 0; c < m; c++)
            {
                int p = c;
                for (int r = c + 1; r < m; r++)
                    if (Math.Abs(a[r, c]) > Math.Abs(a[p, c]))
                        p = r;
                // An exact zero pivot means a singular system, e.g. two points both at x = 2 for
                // degree 1.
                if (a[p, c] == 0)
                    return null;
                for (int j = 0; j <= m; j++)
                {
                    double t = a[c, j];
                    a[c, j] = a[p, j];
                    a[p, j] = t;
                }
                // Clears column c in every other row, above as well as below, so the matrix ends
                // diagonal. Each coefficient is then its right side over its diagonal entry.
                for (int r = 0; r < m; r++)
                {
                    if (r == c)
                        continue;
                    double f = a[r, c] / a[c, c];
                    for (int j = c; j <= m; j++)
                        a[r, j] -= f * a[c, j];
                }
            }
            double[] ret = new double[m];
            for (int i = 0; i < m; i++)
                ret[i] = a[i, m] / a[i, i];
            return ret;
        }

        void bCompute_Click(object sender, EventArgs e)
        {
            var xs = new System.Collections.Generic.List<double>();
            var ys = new System.Collections.Generic.List<double>();
            foreach (DataGridViewRow row in grid.Rows)
            {
                double x, y;
                if (row.IsNewRow)
                    continue;
                // Rows where either cell fails to parse in the current culture are skipped rather
                // than stopping the fit.
                if (double.TryParse(Convert.ToString(row.Cells[0].Value), NumberStyles.Float, CultureInfo.CurrentCulture, out x)
                    && double.TryParse(Convert.ToString(row.Cells[1].Value), NumberStyles.Float, CultureInfo.CurrentCulture, out y))
                {
                    xs.Add(x);
                    ys.Add(y);
                }
            }
            double[] c = Fit(xs.ToArray(), ys.ToArray(), (int)seDegree.Value);
            if (c == null)
            {
                memoResult.Text = global::Resources.GlobalTR.Error;
                return;
            }
            string s = "";
            for (int i = 0; i < c.Length; i++)
                s += "a" + i + " = " + c[i].ToString("G10", CultureInfo.CurrentCulture) + Environment.NewLine;
            memoResult.Text = s;
        }

        void InitializeComponent()
        {
            grid = new DataGridView();
            seDegree = new SpinEdit();
            memoResult = new MemoEdit();
            SimpleButton bCompute = new SimpleButton();
            PanelControl bottom = new PanelControl();
            SuspendLayout();
            grid.Dock = DockStyle.Fill;
            grid.Columns.Add("x", "x");
            grid.Columns.Add("y", "y");
            bottom.Dock = DockStyle.Bottom;
            bottom.Height = 130;
            seDegree.Location = new Point(4, 4);
            seDegree.Properties.MinValue = 1;
            seDegree.Properties.MaxValue = 5;
            seDegree.Value = 1;
            bCompute.Location = new Point(110, 4);
            bCompute.Text = "OK";
            bCompute.Click += bCompute_Click;
            memoResult.Location = new Point(4, 30);
            memoResult.Size = new Size(300, 94);
            memoResult.Properties.ReadOnly = true;
            bottom.Controls.Add(seDegree);
            bottom.Controls.Add(bCompute);
            bottom.Controls.Add(memoResult);
            Controls.Add(grid);
            Controls.Add(bottom);
            ClientSize = new Size(320, 420);
            Name = "PolinomRegresForm";
            Text = "Regression";
            ResumeLayout(false);
        }
    }
}
