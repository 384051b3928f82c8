/*
 * Lets the user view and edit a six-float power setting as a preset shape in cType plus a
 * magnitude in kvar, with a dialog for arbitrary values. SetValue treats the first three values as
 * Q per phase and the last three as P, classifies them with Lcd_GetCtypeInt into a packed code,
 * and maps that code to a combo index. GetValue goes the other way, building a six-float array
 * from the chosen index and magnitude. Both directions use GetCtol, so generated values land
 * outside the tolerance windows the classifier applies. valZ holds the last explicit array, and
 * index 15 returns it.
 */
#region

using System;
using QUADETOR.Structures.Novar;

#endregion

namespace QUADETOR.GUILib
{
    public class Novar2500ConfigPowerItem : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Set to true just before cType and nPower are changed from code, and back to false
        /// afterwards.
        /// </summary>
        public bool GUIchange;
        /// <summary>
        /// Copy of the last array passed to SetValue or accepted from the setup dialog; GetValue
        /// returns it unchanged when index 15 is selected.
        /// </summary>
        private float[] valZ = new float[6];

        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private DevExpress.XtraEditors.SpinEdit nPower;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        /// <summary>
        /// Item indexes carry meaning: 0 is zero, 1–3 a single phase C, 4–6 a phase pair C, 7 all
        /// three C, 8–14 the same layout for L, and 15 the stored valZ array.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cType;
        private DevExpress.XtraEditors.SimpleButton bSet;
        /// <summary>
        /// These factors scale only the absolute term of the tolerance in GetCtol and GetMinCtol;
        /// at 1 they leave it unchanged.
        /// </summary>
        public float TU = 1, TI = 1;

        public Novar2500ConfigPowerItem()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Arrays of any length other than six are ignored without touching the controls; c
        /// supplies the relative and absolute classification tolerances.
        /// </summary>
        public void SetValue(float[] val, NovPCType c, QUADETOR.Structures.SMP.SmpInstallConfig ci)
        {
            if (val.Length != 6)
                return;
            for (int i = 0; i < 6; i++)
                valZ[i] = val[i];
            var PF = new float[3];
            var QF = new float[3];
            QF[0] = val[0];
            QF[1] = val[1];
            QF[2] = val[2];
            PF[0] = val[3];
            PF[1] = val[4];
            PF[2] = val[5];
            // Worked case with tolerance 100, absolute 0 and TU = TI = 1: val = {5000,0,0,0,0,0}
            // gives rt = 50 and only phase 1 carries Q, so the code is 0x1011. Below, that maps to
            // x = 1 (C1), and nPower shows 5.00.
            ushort ctype = Lcd_GetCtypeInt(PF, QF, c.OutputTypeClassificationTolerance, c.OutputTypeClassificationToleranceAbs);
            // Low nibble: 0 all near zero, 1 capacitive, 2 inductive, 3 unknown. Bits 0xF0 give
            // the shape (0x10 one phase, 0x20 a pair, 0x30 balanced three), and bits 0xF000 the
            // phase or pair (0x1000 phase 1 or pair 1&2, 0x2000 phase 2 or 2&3, 0x3000 phase 3 or
            // 3&1).
            ushort xctype = (ushort)(ctype & 0xF);
            int x = 0;
            if (xctype == 0)
                x = 0;
            if (xctype == 1)
            {
                if ((ctype & 0xF0) == 0)
                    x = 0;
                if ((ctype & 0xF0) == 16)
                {
                    if ((ctype & 0xF000) == 4096) x = 1;
                    if ((ctype & 0xF000) == 8192) x = 2;
                    if ((ctype & 0xF000) == 12288) x = 3;
                }
                if ((ctype & 0xF0) == 32)
                {
                    if ((ctype & 0xF000) == 4096) x = 4;
                    if ((ctype & 0xF000) == 8192) x = 5;
                    if ((ctype & 0xF000) == 12288) x = 6;
                }
                // The balanced shape carries no phase bits, so only the shape decides the index
                // here.
                if ((ctype & 0xF0) == 48)
                {
                    x = 7;
                }
            }
            if (xctype == 2)
            {
                if ((ctype & 0xF0) == 0)
                    x = 0;
                if ((ctype & 0xF0) == 16)
                {
                    if ((ctype & 0xF000) == 4096) x = 8;
                    if ((ctype & 0xF000) == 8192) x = 9;
                    if ((ctype & 0xF000) == 12288) x = 10;
                }
                if ((ctype & 0xF0) == 32)
                {
                    if ((ctype & 0xF000) == 4096) x = 11;
                    if ((ctype & 0xF000) == 8192) x = 12;
                    if ((ctype & 0xF000) == 12288) x = 13;
                }
                if ((ctype & 0xF0) == 48)
                {
                    x = 14;
                }
            }
            if (xctype == 3)
            {
                x = 0;
            }
            // A result with no matching preset (unknown, plain inductive or capacitive without
            // shape bits, or Q inside the zero window but not exactly zero) is shown as Z, so
            // GetValue later returns valZ untouched. For example, Q = {5,0,0} with rt = 10
            // classifies as 0 but ends up as 15.
            if (x == 0)
            {
                if (val[0] != 0 || val[1] != 0 || val[2] != 0)
                    x = 15;
            }
            GUIchange = true;
            cType.SelectedIndex = x;
            // The spin box shows the signed sum of the three Q values divided by 1000, so
            // inductive presets read negative; GetValue drops that sign again.
            GuiHelper.setNumValue(nPower, (decimal) ((val[0] + val[1] + val[2]) / 1000.0f));
            GUIchange = false;
        }

        /// <summary>
        /// Index 0 yields all zeros and index 15 yields valZ. For the others the magnitude comes
        /// from nPower: a zero entry becomes 1000 and a negative one its absolute value, because
        /// the direction comes from the chosen preset.
        /// </summary>
        public float[] GetValue(NovPCType c)
        {
            float power;
            var val = new float[6];
            int pType = cType.SelectedIndex;
            power = (float) (nPower.Value * 1000);
            float min = 0;
            float t = 0;
            if (power == 0)
                power = 1000;
            if (power < 0)
                power = -power;
            // Single-phase presets (index 0 also passes here but is overwritten with zeros). A
            // magnitude inside its own zero window is raised to the window plus a margin t.
            // Example with tolerance 100, absolute 500, TU = TI = 1 and power 50: min = 100.5 and
            // t = 100.5, so power becomes 201, which then classifies clear of zero (rt = 102.01).
            if (pType < 4 || (pType >= 8 && pType <= 10))
            {
                t = c.OutputTypeClassificationTolerance * power / 10000.0f + 100;
                min = GetCtol(power, 0, 0, c.OutputTypeClassificationTolerance, c.OutputTypeClassificationToleranceAbs);
                if (power < min)
                    power = min + t;
            }
            // Pair presets put half the magnitude on each phase, so the check uses power / 2 and
            // doubles the raised value back.
            if ((pType >= 4 && pType <= 6) || (pType >= 11 && pType <= 13))
            {
                t = c.OutputTypeClassificationTolerance * power / 2.0f / 10000.0f + 100;
                min = GetCtol(power / 2, 0, 0, c.OutputTypeClassificationTolerance, c.OutputTypeClassificationToleranceAbs);
                if (power / 2 < min)
                    power = min * 2 + t;
            }
            // Balanced presets apply the same check to a third of the magnitude.
            if ((pType >= 7 && pType <= 7) || (pType >= 14 && pType <= 14))
            {
                t = c.OutputTypeClassificationTolerance * power / 3.0f / 10000.0f + 100;
                min = GetCtol(power / 3, 0, 0, c.OutputTypeClassificationTolerance, c.OutputTypeClassificationToleranceAbs);
                if (power / 3 < min)
                    power = min * 3 + t;
            }
            if (pType == 0)
                Lcd_SetCVAL(ref val, 0, 0, 0, 0, 0, 0);
            if (pType == 1)
                Lcd_SetCVAL(ref val, power, 0, 0, 0, 0, 0);
            if (pType == 2)
                Lcd_SetCVAL(ref val, 0, power, 0, 0, 0, 0);
            if (pType == 3)
                Lcd_SetCVAL(ref val, 0, 0, power, 0, 0, 0);
            // Pairs carry half the magnitude as Q on each loaded phase and ±0.2886 × power as P
            // with opposite signs, matching the 0.288675 × QS window and sign test in
            // Lcd_GetCtypeInt. With power 1000: Q = {500,500,0}, P = {−288.6,288.6,0}, which
            // classifies as 0x1021 and maps back to index 4.
            if (pType == 4)
                Lcd_SetCVAL(ref val, power * 0.5f, power * 0.5f, 0, -0.2886f * power, 0.2886f * power, 0);
            if (pType == 5)
                Lcd_SetCVAL(ref val, 0, power * 0.5f, power * 0.5f, 0, -0.2886f * power, 0.2886f * power);
            if (pType == 6)
                Lcd_SetCVAL(ref val, power * 0.5f, 0, power * 0.5f, -0.2886f * power, 0, 0.2886f * power);
            // The three shares sum to 0.99997 of the power; P stays zero.
            if (pType == 7)
                Lcd_SetCVAL(ref val, power * 0.33333f, power * 0.33334f, power * 0.3333f, 0, 0, 0);
            if (pType == 8)
                Lcd_SetCVAL(ref val, -power, 0, 0, 0, 0, 0);
            if (pType == 9)
                Lcd_SetCVAL(ref val, 0, -power, 0, 0, 0, 0);
            if (pType == 10)
                Lcd_SetCVAL(ref val, 0, 0, -power, 0, 0, 0);
            if (pType == 11)
                Lcd_SetCVAL(ref val, -power * 0.5f, -power * 0.5f, 0, 0.2886f * power, -0.2886f * power, 0);
            if (pType == 12)
                Lcd_SetCVAL(ref val, 0, -power * 0.5f, -power * 0.5f, 0, 0.2886f * power, -0.2886f * power);
            if (pType == 13)
                Lcd_SetCVAL(ref val, -power * 0.5f, 0, -power * 0.5f, 0.2886f * power, 0, -0.2886f * power);
            if (pType == 14)
                Lcd_SetCVAL(ref val, -power * 0.33333f, -power * 0.33334f, -power * 0.3333f, 0, 0, 0);
            if (pType == 15)
            {
                for (int i = 0; i < 6; i++)
                    val[i] = valZ[i];
            }
            return val;
        }

        public float fabs(float v)
        {
            return Math.Abs(v);
        }

        /// <summary>
        /// Compares the magnitude of val against lim ± tol, inclusive, so sign is ignored:
        /// isVIR(−5, 0, 10) is true.
        /// </summary>
        public bool isVIR(float val, float lim, float tol)
        {
            if (val < 0)
                val = -val;
            if ((val >= lim - tol) && (val <= lim + tol))
                return true;
            return false;
        }

        /// <summary>
        /// Returns the window for the largest Q magnitude: tolerance × max / 10000 plus 2000 ×
        /// absolute × TU × TI / 10000, never below 10. With tolerance 100 and absolute 0, Q =
        /// {5000,−200,0} gives 50, while a largest magnitude of 500 hits the floor of 10.
        /// </summary>
        public float GetCtol(float Q1, float Q2, float Q3, ushort OutputTypeClassificationTolerance, ushort OutputTypeClassificationToleranceAbs)
        {
            if (Q1 < 0) Q1 = -Q1;
            if (Q2 < 0) Q2 = -Q2;
            if (Q3 < 0) Q3 = -Q3;
            float t = Q1;
            if (Q2 > t) t = Q2;
            if (Q3 > t) t = Q3;
            float rt = OutputTypeClassificationTolerance * t / 10000.0f + 2e3f * OutputTypeClassificationToleranceAbs * TU * TI / 10000.0f;
            if (rt < 10)
                rt = 10;
            return rt;
        }

        /// <summary>
        /// Solves Q = t2 × Q + t1, giving the magnitude equal to its own GetCtol window before the
        /// floor of 10 is applied.
        /// </summary>
        public float GetMinCtol(byte p, ushort OutputTypeClassificationTolerance, ushort OutputTypeClassificationToleranceAbs)
        {
            float t1 = 2e3f * OutputTypeClassificationToleranceAbs * TU * TI / 10000.0f;
            float t2 = OutputTypeClassificationTolerance / 10000.0f;
            return t1 / (1 - t2);
        }

        /// <summary>
        /// Flags in inpT record which shapes matched: 0x01 single phase, 0x02 phase pair, 0x04
        /// balanced. With none or more than one, only a plain capacitive, inductive or unknown code
        /// without shape bits comes back.
        /// </summary>
        public ushort Lcd_GetCtypeInt(float[] PF, float[] QF, ushort OutputTypeClassificationTolerance, ushort OutputTypeClassificationToleranceAbs)
        {
            float QS, QS3, QS2, QS32;
            float rt;
            float a;
            byte inpT = 0;
            ushort outT = 0;

            QS = fabs(QF[0]) + fabs(QF[1]) + fabs(QF[2]);
            a = fabs(PF[0]) + fabs(PF[1]) + fabs(PF[2]);


            // One window rt, sized from the largest Q, is used for every later comparison,
            // including those on P.
            rt = GetCtol(QF[0], QF[1], QF[2], OutputTypeClassificationTolerance, OutputTypeClassificationToleranceAbs);
            // All three Q within rt of zero returns 0, whatever P holds.
            if (isVIR(QF[0], 0, rt) && isVIR(QF[1], 0, rt) && isVIR(QF[2], 0, rt))
                return 0;
            QS3 = QS / 3;
            QS2 = QS / 2;
            QS32 = 0.288675f * QS;
            /* Check non-sin */
            if ((QF[0] != 0) && (QF[1] != 0) && (QF[2] != 0) &&
                 isVIR(PF[0], 0, rt) && isVIR(PF[1], 0, rt) && isVIR(PF[2], 0, rt) &&
                 isVIR(QF[0], QS3, rt) && isVIR(QF[1], QS3, rt) && isVIR(QF[2], QS3, rt))
            {
                // Balanced needs every Q non-zero, every P near zero and each Q near a third of
                // the total.
                inpT |= 0x04;
            }
            /* Check sin */

            if (isVIR(PF[0], 0, rt) && isVIR(PF[1], 0, rt) && isVIR(PF[2], 0, rt))
            {
                // Single phase means one Q near the whole total and the other two near zero; the
                // phase goes in the high nibble.
                if (isVIR(QF[0], QS, rt) && isVIR(QF[1], 0, rt) && isVIR(QF[2], 0, rt))
                {
                    outT = 0x1000;
                    inpT |= 0x01;
                }
                else if (isVIR(QF[0], 0, rt) && isVIR(QF[1], QS, rt) && isVIR(QF[2], 0, rt))
                {
                    outT = 0x2000;
                    inpT |= 0x01;
                }
                else if (isVIR(QF[0], 0, rt) && isVIR(QF[1], 0, rt) && isVIR(QF[2], QS, rt))
                {
                    outT = 0x3000;
                    inpT |= 0x01;
                }
            }

            /* Check 2(sn) */
            if ((QF[0] != 0 && QF[1] != 0) || (QF[1] != 0 && QF[2] != 0) || (QF[0] != 0 && QF[2] != 0))
            {
                if (isVIR(QF[0], QS2, rt) && isVIR(QF[1], QS2, rt) && isVIR(QF[2], 0, rt))        /* 1 & 2 */
                {
                    if (a < rt || (isVIR(PF[0], QS32, rt) && isVIR(PF[1], QS32, rt) && isVIR(PF[2], 0, rt) && (PF[0] * PF[1]) < 0))
                    {
                        outT = 0x1000;
                        inpT |= 0x02;
                    }
                }

                if (isVIR(QF[0], 0, rt) && isVIR(QF[1], QS2, rt) && isVIR(QF[2], QS2, rt))        /* 2 & 3 */
                {
                    if (a < rt || (isVIR(PF[0], 0, rt) && isVIR(PF[1], QS32, rt) && isVIR(PF[2], QS32, rt) && (PF[1] * PF[2]) < 0))
                    {
                        outT = 0x2000;
                        inpT |= 0x02;
                    }
                }

                if (isVIR(QF[0], QS2, rt) && isVIR(QF[1], 0, rt) && isVIR(QF[2], QS2, rt))        /* 3 & 1 */
                {
                    if (a < rt || (isVIR(PF[0], QS32, rt) && isVIR(PF[1], 0, rt) && isVIR(PF[2], QS32, rt) && (PF[0] * PF[2]) < 0))
                    {
                        outT = 0x3000;
                        inpT |= 0x02;
                    }
                }

                // After a pair matched, the Q values outside the small windows are multiplied
                // together; a negative product means mixed signs and returns 3.
                if (outT != 0)
                {
                    a = 1;
                    if (!isVIR(QF[0], 0, rt)) a *= QF[0];
                    if (!isVIR(QF[1], 1, rt)) a *= QF[1];
                    if (!isVIR(QF[2], 2, rt)) a *= QF[2];
                    if (a < 0) /* one power is negative */
                    {
                        return 3;
                    }
                }
            }

            /* If multible system types the measureSystemType is unknown */
            if (inpT == 0x00 || inpT == 0x03 || inpT == 0x05 || inpT == 0x06 || inpT == 0x07)
            {
                // Three clearly non-zero Q where phase 1 differs in sign from another phase is
                // unknown.
                if ((!isVIR(QF[0], 0, rt)) && (!isVIR(QF[1], 0, rt)) && (!isVIR(QF[2], 0, rt)))
                {
                    if (QF[0] * QF[1] < 0 || QF[0] * QF[2] < 0)
                        return 3;                         /* Unknown system type */
                }
                // With P negligible and all Q on one side of zero (within rt), the answer is 2
                // when every Q is below rt and 1 otherwise; anything else is 3.
                if (isVIR(PF[0], 0, rt) && isVIR(PF[1], 0, rt) && isVIR(PF[2], 0, rt))
                {
                    if ((QF[0] < rt && QF[1] < rt && QF[2] < rt) ||
                          (QF[0] > -rt && QF[1] > -rt && QF[2] > -rt))
                    {
                        if (QF[0] < rt && QF[1] < rt && QF[2] < rt)
                            return 2;                         /* Ind   */
                        return 1;                           /* Cap   */
                    }
                }

                return 3; /* Unknown */
            }

            /* Check if systemType non-sinus ind or non-sinus cap */
            if (inpT == 0x01)
                outT |= 0x10;
            if (inpT == 0x02)
                outT |= 0x20;
            if (inpT == 0x04)
                outT |= 0x30;

            /* Check if any inductive power */
            if (QF[0] < rt && QF[1] < rt && QF[2] < rt)
                return (ushort)(outT | 0x0002);
            // Reached when some Q is at or above rt, which marks the shape as capacitive.
            return (ushort)(outT | 0x0001);
        }

        /// <summary>
        /// Writes the six values in order, so val needs at least six slots.
        /// </summary>
        public void Lcd_SetCVAL(ref float[] val, float v1, float v2, float v3, float v4, float v5, float v6)
        {
            val[0] = v1;
            val[1] = v2;
            val[2] = v3;
            val[3] = v4;
            val[4] = v5;
            val[5] = v6;
        }

        /// <summary>
        /// Opens the setup dialog seeded with valZ at the parent form's position. On OK, its six
        /// values replace valZ, the combo is forced to Z, and nPower shows their Q sum; the dialog
        /// is disposed either way.
        /// </summary>
        private void bSet_Click(object sender, EventArgs e)
        {
            var GUI = new Novar2500PowerSetup();
            var pfrm = FindForm();
            GUI.SetValues(valZ);
            GUI.Location = new System.Drawing.Point(pfrm.Location.X, pfrm.Location.Y);
            GUI.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            GUI.ShowDialog();
            if (GUI.OK)
            {
                for (int i = 0; i < 6; i++)
                    valZ[i] = GUI.valZ[i];
                GUIchange = true;
                cType.SelectedIndex = 15;
                GuiHelper.setNumValue(nPower, (decimal) ((valZ[0] + valZ[1] + valZ[2]) / 1000.0f));
                GUIchange = false;
            }
            GUI.Dispose();
        }

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.nPower = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.cType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.bSet = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.nPower.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cType.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // nPower
            // 
            this.nPower.EditValue = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.nPower.Location = new System.Drawing.Point(0, 23);
            this.nPower.Name = "nPower";
            this.nPower.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.nPower.Properties.DisplayFormat.FormatString = "0.00";
            this.nPower.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.nPower.Properties.EditFormat.FormatString = "0.00";
            this.nPower.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.nPower.Properties.Mask.EditMask = "#######0.00";
            this.nPower.Properties.MaxValue = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.nPower.Properties.MinValue = new decimal(new int[] {
            1000000,
            0,
            0,
            -2147483648});
            this.nPower.Size = new System.Drawing.Size(59, 20);
            this.nPower.TabIndex = 58;
            // 
            // labelControl12
            // 
            this.labelControl12.Location = new System.Drawing.Point(65, 26);
            this.labelControl12.Name = "labelControl12";
            this.labelControl12.Size = new System.Drawing.Size(21, 13);
            this.labelControl12.TabIndex = 59;
            this.labelControl12.Text = "kvar";
            // 
            // cType
            // 
            this.cType.EditValue = "C123";
            this.cType.Location = new System.Drawing.Point(0, 0);
            this.cType.Name = "cType";
            this.cType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)});
            this.cType.Properties.Items.AddRange(new object[] {
            "0",
            "C1",
            "C2",
            "C3",
            "C12",
            "C23",
            "C31",
            "C123",
            "L1",
            "L2",
            "L3",
            "L12",
            "L23",
            "L31",
            "L123",
            "Z"});
            this.cType.Size = new System.Drawing.Size(59, 20);
            this.cType.TabIndex = 60;
            // 
            // bSet
            // 
            this.bSet.Location = new System.Drawing.Point(63, 4);
            this.bSet.Name = "bSet";
            this.bSet.Size = new System.Drawing.Size(23, 14);
            this.bSet.TabIndex = 61;
            this.bSet.Text = "...";
            this.bSet.Click += new System.EventHandler(this.bSet_Click);
            // 
            // Novar2500ConfigPowerItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.bSet);
            this.Controls.Add(this.cType);
            this.Controls.Add(this.labelControl12);
            this.Controls.Add(this.nPower);
            this.Name = "Novar2500ConfigPowerItem";
            this.Size = new System.Drawing.Size(92, 43);
            ((System.ComponentModel.ISupportInitialize)(this.nPower.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cType.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
