/*
 * Declares the state of a DevExpress user control: a constant default export profile, working
 * fields for the current export settings, chosen plugin, file type and record selections, and the
 * controls that make up the panel. DefaultProfile is one semicolon-separated string. Each entry
 * starting with '$' names an ENVIS.Model type, some followed by a number in parentheses, and the
 * entries up to the next '$' are member paths, either dotted (avg_uLN.u1C) or bracketed
 * (HarmU[0[2). Type names recur with different parenthesized numbers, and paths such as ULN1c or
 * the HarmU lists recur under different types, so a path is only unique together with its section.
 */
using System.Collections.Generic;
using ENVIS.Model;
using QUADETOR.Remoting.Structures;

namespace Client.Panels
{
    public partial class PNL_DBExport2019 : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Because this is a const built only from string literals, the compiler joins the whole
        /// concatenation into one literal. Nothing is assembled at run time, and the text is
        /// exactly what is written here, spelling included.
        /// </summary>
        const string DefaultProfile =
            "$ENVIS.Model.SmpArchiveMainDB;" +
            "avg_uLN.u1C;avg_uLN.u2C;avg_uLN.u3C;avg_uLL.u1C;avg_uLL.u2C;avg_uLL.u3C;min_uLN.u1C;min_uLN.u2C;min_uLN.u3C;" +
            "min_uLL.u1C;min_uLL.u2C;min_uLL.u3C;max_uLN.u1C;max_uLN.u2C;max_uLN.u3C;max_uLL.u1C;max_uLL.u2C;max_uLL.u3C;" +
            "avg_iL.i1C;avg_iL.i2C;avg_iL.i3C;min_iL.i1C;min_iL.i2C;min_iL.i3C;max_iL.i1C;max_iL.i2C;max_iL.i3C;" +
            "avg_Pc.p3PC;min_Pc.p3PC;max_Pc.p3PC;avg_Qc.p3PC;min_Qc.p3PC;max_Qc.p3PC;avg_S.p3PC;min_S.p3PC;max_S.p3PC;PF.PF3PC;" +
            "avg_Pfhc.p3PC;min_Pfhc.p3PC;max_Pfhc.p3PC;avg_Qfhc.p3PC;min_Qfhc.p3PC;max_Qfhc.p3PC;avg_D.p3PC;min_D.p3PC;max_D.p3PC;cos3PC;UNBic;UNBuc;" +
            "avg_uTHD.t1C;avg_uTHD.t2C;avg_uTHD.t3C;min_uTHD.t1C;min_uTHD.t2C;min_uTHD.t3C;max_uTHD.t1C;max_uTHD.t2C;max_uTHD.t3C;" +
            "avg_iTHD.t1C;avg_iTHD.t2C;avg_iTHD.t3C;min_iTHD.t1C;min_iTHD.t2C;min_iTHD.t3C;max_iTHD.t1C;max_iTHD.t2C;max_iTHD.t3C;" +
            "uTID1;uTID2;uTID3;iTID1;iTID2;iTID3;" +
            "flikr.flikr_Pst1C;flikr.flikr_Pst2C;flikr.flikr_Pst3C;" +
            "Ifh.i1C;Ifh.i2C;Ifh.i3C;" +
            "Ufh.u1C;Ufh.u2C;Ufh.u3C;" +
            "fdb.avg_fC;fdb.avg_tempC;flagPF;" +

            "HarmU[0[2;HarmU[0[4;HarmU[0[6;HarmU[0[8;HarmU[0[10;HarmU[0[12;HarmU[0[14;HarmU[0[16;HarmU[0[18;HarmU[0[20;HarmU[0[22;HarmU[0[24;" +
            "HarmU[1[2;HarmU[1[4;HarmU[1[6;HarmU[1[8;HarmU[1[10;HarmU[1[12;HarmU[1[14;HarmU[1[16;HarmU[1[18;HarmU[1[20;HarmU[1[22;HarmU[1[24;" +
            "HarmU[2[2;HarmU[2[4;HarmU[2[6;HarmU[2[8;HarmU[2[10;HarmU[2[12;HarmU[2[14;HarmU[2[16;HarmU[2[18;HarmU[2[20;HarmU[2[22;HarmU[2[24;" +
            "HarmI[0[0;HarmI[0[2;HarmI[0[4;HarmI[0[6;HarmI[0[8;HarmI[0[10;HarmI[0[12;HarmI[0[14;HarmI[0[16;HarmI[0[18;HarmI[0[20;HarmI[0[22;HarmI[0[24;" +
            "HarmI[1[0;HarmI[1[2;HarmI[1[4;HarmI[1[6;HarmI[1[8;HarmI[1[10;HarmI[1[12;HarmI[1[14;HarmI[1[16;HarmI[1[18;HarmI[1[20;HarmI[1[22;HarmI[1[24;" +
            "HarmI[2[0;HarmI[2[2;HarmI[2[4;HarmI[2[6;HarmI[2[8;HarmI[2[10;HarmI[2[12;HarmI[2[14;HarmI[2[16;HarmI[2[18;HarmI[2[20;HarmI[2[22;HarmI[2[24;" +
            
            "$ENVIS.Model.SmpArchiveSMProfileRecDB(1);" +
            "ULN1c;ULN2c;ULN3c;ULL1c;ULL2c;ULL3c;I1c;I2c;I3c;fc;analogc;threePc;threeQc;threeSc;" +
            "$ENVIS.Model.SmpArchiveSMProfileRecDB(2);" +
            "ULN1c;ULN2c;ULN3c;ULL1c;ULL2c;ULL3c;I1c;I2c;I3c;fc;analogc;threePc;threeQc;threeSc;" +
            
            "$ENVIS.Model.SmpArchivePQEventDB;3PQ;" +
            "$ENVIS.Model.SmpArchiveJaltaroDB;I3Pc;E3Pc;L3Pc;C3Pc;IT3Pc;ET3Pc;LT3Pc;CT3Pc;" +

            "$ENVIS.Model.NovStateDB;" +
            "Phase1.iC;Phase2.iC;Phase3.iC;Phase1.i50C;Phase2.i50C;Phase3.i50C;Phase1.ThdIC;Phase2.ThdIC;Phase3.ThdIC;Pfh3PC;Qfh3PC;Sfh3PC;S3PC;CosFi;" +
            "Phase1.HarmI3;Phase1.HarmI5;Phase1.HarmI7;Phase1.HarmI9;Phase1.HarmI11;" +
            "Phase2.HarmI3;Phase2.HarmI5;Phase2.HarmI7;Phase2.HarmI9;Phase2.HarmI11;" +
            "Phase3.HarmI3;Phase3.HarmI5;Phase3.HarmI7;Phase3.HarmI9;Phase3.HarmI11;" +
            "HarmU3;HarmU5;HarmU7;HarmU9;HarmU11;" +
            "uC;u50C;ThdUC;frC;" +
            "relayState1;relayState2;relayState3;relayState4;relayState5;relayState6;relayState7;relayState8;relayState9;relayState10;relayState11;relayState12;relayState13;relayState14;" +
            "iC;i50C;ThdIC;" +
            "HarmI3;HarmI5;HarmI7;HarmI9;HarmI11;" +

            "$ENVIS.Model.SMCActDataDB;IdcC;IdcAvgC;IacC;IacAvgC;TempC;" +

            "$ENVIS.Model.PA33ArchivedActDataDB;ULN1C;ULN2C;ULN3C;I1C;I2C;I3C;FreqC;P3PC;Q3PC;S3PC;THDU1C;THDU2C;THDU3C;THDI1C;THDI2C;THDI3C;" +

            "$ENVIS.Model.SmlmnAllActDataDB;" +
            "uLN1C;uLN2C;uLN3C;uLL1C;uLL2C;uLL3C;i1C;i2C;i3C;" +
            "p3PC;var3PC;S3PC;PF3PC;" +
            "uTHD1C;uTHD2C;uTHD3C;iTHD1C;iTHD2C;iTHD3C;" +
            "fi1C;fi2C;fi3C;" +
            "frequencyc;NonConfiguredDevice;EEPROMCheckSum;EEPROMRestored;FrequecyNotDetect;" +

            "$ENVIS.Model.SmyzArchiveDataDB(0);" +
            "U1c;U2c;U3c;I1c;I2c;I3c;P3Fc;Q3Fc;S3Fc;PF1c;PF2c;PF3c;Frc;" +
            "HarmU[0[2;HarmU[0[4;HarmU[0[6;HarmU[0[8;HarmU[0[10;" +
            "HarmU[1[2;HarmU[1[4;HarmU[1[6;HarmU[1[8;HarmU[1[10;" +
            "HarmU[2[2;HarmU[2[4;HarmU[2[6;HarmU[2[8;HarmU[2[10;" +
            "HarmI[0[2;HarmI[0[4;HarmI[0[6;HarmI[0[8;HarmI[0[10;" +
            "HarmI[1[2;HarmI[1[4;HarmI[1[6;HarmI[1[8;HarmI[1[10;" +
            "HarmI[2[2;HarmI[2[4;HarmI[2[6;HarmI[2[8;HarmI[2[10;" +
            "ThdU1c;ThdU2c;ThdU3c;ThdI1c;ThdI2c;ThdI3c;" +
            "$ENVIS.Model.SmyzArchiveDataDB(1);" +
            "U1c;U2c;U3c;I1c;I2c;I3c;P3Fc;PF1c;PF2c;PF3c;Frc;" +
            "$ENVIS.Model.SmyzArchiveDataDB(2);" +
            "U1c;U2c;U3c;I1c;I2c;I3c;P3Fc;PF1c;PF2c;PF3c;Frc;" +

            "$ENVIS.Model.SmyzJaltaroActDataDB;AESC;AISC;RLSC;RCSC;" +
            
            "$ENVIS.Model.SIMONArchiveMainDB;"+
            "avg_uLN.u1C;avg_uLN.u2C;avg_uLN.u3C;avg_uLL.u1C;avg_uLL.u2C;avg_uLL.u3C;min_uLN.u1C;min_uLN.u2C;min_uLN.u3C;" +
            "min_uLL.u1C;min_uLL.u2C;min_uLL.u3C;max_uLN.u1C;max_uLN.u2C;max_uLN.u3C;max_uLL.u1C;max_uLL.u2C;max_uLL.u3C;" +
            "UNBuc;"+
            "avg_uTHD.t1C;avg_uTHD.t2C;avg_uTHD.t3C;min_uTHD.t1C;min_uTHD.t2C;min_uTHD.t3C;max_uTHD.t1C;max_uTHD.t2C;max_uTHD.t3C;" +
            "Ufh.u1C;Ufh.u2C;Ufh.u3C;" +
            "flikr.flikr_Pst1C;flikr.flikr_Pst2C;flikr.flikr_Pst3C;" +
            "fdb.avg_fC;fdb.avg_tempC;flagPF;" +
            "uTID1;uTID2;uTID3;" +            
            "set1.avg_iL.i1C;set1.avg_iL.i2C;set1.avg_iL.i3C;set1.min_iL.i1C;set1.min_iL.i2C;set1.min_iL.i3C;set1.max_iL.i1C;set1.max_iL.i2C;set1.max_iL.i3C;" +
            "set1.avg_Pc.p3PC;set1.min_Pc.p3PC;set1.max_Pc.p3PC;set1.avg_Qc.p3PC;set1.min_Qc.p3PC;set1.max_Qc.p3PC;set1.avg_S.p3PC;set1.min_S.p3PC;set1.max_S.p3PC;set1.PF.PF3PC;" +
            "set1.avg_Pfhc.p3PC;set1.min_Pfhc.p3PC;set1.max_Pfhc.p3PC;set1.avg_Qfhc.p3PC;set1.min_Qfhc.p3PC;set1.max_Qfhc.p3PC;set1.avg_D.p3PC;set1.min_D.p3PC;set1.max_D.p3PC;set1.cos3PC;set1.UNBic;" +
            "set1.Ifh.i1C;set1.Ifh.i2C;set1.Ifh.i3C;set1.iTID1;set1.iTID2;set1.iTID3;" +
            "set2.avg_iL.i1C;set2.avg_iL.i2C;set2.avg_iL.i3C;set2.min_iL.i1C;set2.min_iL.i2C;set2.min_iL.i3C;set2.max_iL.i1C;set2.max_iL.i2C;set2.max_iL.i3C;" +
            "set2.avg_Pc.p3PC;set2.min_Pc.p3PC;set2.max_Pc.p3PC;set2.avg_Qc.p3PC;set2.min_Qc.p3PC;set2.max_Qc.p3PC;set2.avg_S.p3PC;set2.min_S.p3PC;set2.max_S.p3PC;set2.PF.PF3PC;" +
            "set2.avg_Pfhc.p3PC;set2.min_Pfhc.p3PC;set2.max_Pfhc.p3PC;set2.avg_Qfhc.p3PC;set2.min_Qfhc.p3PC;set2.max_Qfhc.p3PC;set2.avg_D.p3PC;set2.min_D.p3PC;set2.max_D.p3PC;set2.cos3PC;set2.UNBic;" +
            "set2.Ifh.i1C;set2.Ifh.i2C;set2.Ifh.i3C;set2.iTID1;set2.iTID2;set2.iTID3;" +
            "set3.avg_iL.i1C;set3.avg_iL.i2C;set3.avg_iL.i3C;set3.min_iL.i1C;set3.min_iL.i2C;set3.min_iL.i3C;set3.max_iL.i1C;set3.max_iL.i2C;set3.max_iL.i3C;" +
            "set3.avg_Pc.p3PC;set3.min_Pc.p3PC;set3.max_Pc.p3PC;set3.avg_Qc.p3PC;set3.min_Qc.p3PC;set3.max_Qc.p3PC;set3.avg_S.p3PC;set3.min_S.p3PC;set3.max_S.p3PC;set3.PF.PF3PC;" +
            "set3.avg_Pfhc.p3PC;set3.min_Pfhc.p3PC;set3.max_Pfhc.p3PC;set3.avg_Qfhc.p3PC;set3.min_Qfhc.p3PC;set3.max_Qfhc.p3PC;set3.avg_D.p3PC;set3.min_D.p3PC;set3.max_D.p3PC;set3.cos3PC;set3.UNBic;" +
            "set3.Ifh.i1C;set3.Ifh.i2C;set3.Ifh.i3C;set3.iTID1;set3.iTID2;set3.iTID3;" +
            "set4.avg_iL.i1C;set4.avg_iL.i2C;set4.avg_iL.i3C;set4.min_iL.i1C;set4.min_iL.i2C;set4.min_iL.i3C;set4.max_iL.i1C;set4.max_iL.i2C;set4.max_iL.i3C;" +
            "set4.avg_Pc.p3PC;set4.min_Pc.p3PC;set4.max_Pc.p3PC;set4.avg_Qc.p3PC;set4.min_Qc.p3PC;set4.max_Qc.p3PC;set4.avg_S.p3PC;set4.min_S.p3PC;set4.max_S.p3PC;set4.PF.PF3PC;" +
            "set4.avg_Pfhc.p3PC;set4.min_Pfhc.p3PC;set4.max_Pfhc.p3PC;set4.avg_Qfhc.p3PC;set4.min_Qfhc.p3PC;set4.max_Qfhc.p3PC;set4.avg_D.p3PC;set4.min_D.p3PC;set4.max_D.p3PC;set4.cos3PC;set4.UNBic;" +
            "set4.Ifh.i1C;set4.Ifh.i2C;set4.Ifh.i3C;set4.iTID1;set4.iTID2;set4.iTID3;" +
            "set5.avg_iL.i1C;set5.avg_iL.i2C;set5.avg_iL.i3C;set5.min_iL.i1C;set5.min_iL.i2C;set5.min_iL.i3C;set5.max_iL.i1C;set5.max_iL.i2C;set5.max_iL.i3C;" +
            "set5.avg_Pc.p3PC;set5.min_Pc.p3PC;set5.max_Pc.p3PC;set5.avg_Qc.p3PC;set5.min_Qc.p3PC;set5.max_Qc.p3PC;set5.avg_S.p3PC;set5.min_S.p3PC;set5.max_S.p3PC;set5.PF.PF3PC;" +
            "set5.avg_Pfhc.p3PC;set5.min_Pfhc.p3PC;set5.max_Pfhc.p3PC;set5.avg_Qfhc.p3PC;set5.min_Qfhc.p3PC;set5.max_Qfhc.p3PC;set5.avg_D.p3PC;set5.min_D.p3PC;set5.max_D.p3PC;set5.cos3PC;set5.UNBic;" +
            "set5.Ifh.i1C;set5.Ifh.i2C;set5.Ifh.i3C;set5.iTID1;set5.iTID2;set5.iTID3;" +
            "set6.avg_iL.i1C;set6.avg_iL.i2C;set6.avg_iL.i3C;set6.min_iL.i1C;set6.min_iL.i2C;set6.min_iL.i3C;set6.max_iL.i1C;set6.max_iL.i2C;set6.max_iL.i3C;" +
            "set6.avg_Pc.p3PC;set6.min_Pc.p3PC;set6.max_Pc.p3PC;set6.avg_Qc.p3PC;set6.min_Qc.p3PC;set6.max_Qc.p3PC;set6.avg_S.p3PC;set6.min_S.p3PC;set6.max_S.p3PC;set6.PF.PF3PC;" +
            "set6.avg_Pfhc.p3PC;set6.min_Pfhc.p3PC;set6.max_Pfhc.p3PC;set6.avg_Qfhc.p3PC;set6.min_Qfhc.p3PC;set6.max_Qfhc.p3PC;set6.avg_D.p3PC;set6.min_D.p3PC;set6.max_D.p3PC;set6.cos3PC;set6.UNBic;" +
            "set6.Ifh.i1C;set6.Ifh.i2C;set6.Ifh.i3C;set6.iTID1;set6.iTID2;set6.iTID3;" +
            "set7.avg_iL.i1C;set7.avg_iL.i2C;set7.avg_iL.i3C;set7.min_iL.i1C;set7.min_iL.i2C;set7.min_iL.i3C;set7.max_iL.i1C;set7.max_iL.i2C;set7.max_iL.i3C;" +
            "set7.avg_Pc.p3PC;set7.min_Pc.p3PC;set7.max_Pc.p3PC;set7.avg_Qc.p3PC;set7.min_Qc.p3PC;set7.max_Qc.p3PC;set7.avg_S.p3PC;set7.min_S.p3PC;set7.max_S.p3PC;set7.PF.PF3PC;" +
            "set7.avg_Pfhc.p3PC;set7.min_Pfhc.p3PC;set7.max_Pfhc.p3PC;set7.avg_Qfhc.p3PC;set7.min_Qfhc.p3PC;set7.max_Qfhc.p3PC;set7.avg_D.p3PC;set7.min_D.p3PC;set7.max_D.p3PC;set7.cos3PC;set7.UNBic;" +
            "set7.Ifh.i1C;set7.Ifh.i2C;set7.Ifh.i3C;set7.iTID1;set7.iTID2;set7.iTID3;" +
            "set8.avg_iL.i1C;set8.avg_iL.i2C;set8.avg_iL.i3C;set8.min_iL.i1C;set8.min_iL.i2C;set8.min_iL.i3C;set8.max_iL.i1C;set8.max_iL.i2C;set8.max_iL.i3C;" +
            "set8.avg_Pc.p3PC;set8.min_Pc.p3PC;set8.max_Pc.p3PC;set8.avg_Qc.p3PC;set8.min_Qc.p3PC;set8.max_Qc.p3PC;set8.avg_S.p3PC;set8.min_S.p3PC;set8.max_S.p3PC;set8.PF.PF3PC;" +
            "set8.avg_Pfhc.p3PC;set8.min_Pfhc.p3PC;set8.max_Pfhc.p3PC;set8.avg_Qfhc.p3PC;set8.min_Qfhc.p3PC;set8.max_Qfhc.p3PC;set8.avg_D.p3PC;set8.min_D.p3PC;set8.max_D.p3PC;set8.cos3PC;set8.UNBic;" +
            "set8.Ifh.i1C;set8.Ifh.i2C;set8.Ifh.i3C;set8.iTID1;set8.iTID2;set8.iTID3;" +
            "set9.avg_iL.i1C;set9.avg_iL.i2C;set9.avg_iL.i3C;set9.min_iL.i1C;set9.min_iL.i2C;set9.min_iL.i3C;set9.max_iL.i1C;set9.max_iL.i2C;set9.max_iL.i3C;" +
            "set9.avg_Pc.p3PC;set9.min_Pc.p3PC;set9.max_Pc.p3PC;set9.avg_Qc.p3PC;set9.min_Qc.p3PC;set9.max_Qc.p3PC;set9.avg_S.p3PC;set9.min_S.p3PC;set9.max_S.p3PC;set9.PF.PF3PC;" +
            "set9.avg_Pfhc.p3PC;set9.min_Pfhc.p3PC;set9.max_Pfhc.p3PC;set9.avg_Qfhc.p3PC;set9.min_Qfhc.p3PC;set9.max_Qfhc.p3PC;set9.avg_D.p3PC;set9.min_D.p3PC;set9.max_D.p3PC;set9.cos3PC;set9.UNBic;" +
            "set9.Ifh.i1C;set9.Ifh.i2C;set9.Ifh.i3C;set9.iTID1;set9.iTID2;set9.iTID3;" +
            "set10.avg_iL.i1C;set10.avg_iL.i2C;set10.avg_iL.i3C;set10.min_iL.i1C;set10.min_iL.i2C;set10.min_iL.i3C;set10.max_iL.i1C;set10.max_iL.i2C;set10.max_iL.i3C;" +
            "set10.avg_Pc.p3PC;set10.min_Pc.p3PC;set10.max_Pc.p3PC;set10.avg_Qc.p3PC;set10.min_Qc.p3PC;set10.max_Qc.p3PC;set10.avg_S.p3PC;set10.min_S.p3PC;set10.max_S.p3PC;set10.PF.PF3PC;" +
            "set10.avg_Pfhc.p3PC;set10.min_Pfhc.p3PC;set10.max_Pfhc.p3PC;set10.avg_Qfhc.p3PC;set10.min_Qfhc.p3PC;set10.max_Qfhc.p3PC;set10.avg_D.p3PC;set10.min_D.p3PC;set10.max_D.p3PC;set10.cos3PC;set10.UNBic;" +
            "set10.Ifh.i1C;set10.Ifh.i2C;set10.Ifh.i3C;set10.iTID1;set10.iTID2;set10.iTID3;" +
            "set11.avg_iL.i1C;set11.avg_iL.i2C;set11.avg_iL.i3C;set11.min_iL.i1C;set11.min_iL.i2C;set11.min_iL.i3C;set11.max_iL.i1C;set11.max_iL.i2C;set11.max_iL.i3C;" +
            "set11.avg_Pc.p3PC;set11.min_Pc.p3PC;set11.max_Pc.p3PC;set11.avg_Qc.p3PC;set11.min_Qc.p3PC;set11.max_Qc.p3PC;set11.avg_S.p3PC;set11.min_S.p3PC;set11.max_S.p3PC;set11.PF.PF3PC;" +
            "set11.avg_Pfhc.p3PC;set11.min_Pfhc.p3PC;set11.max_Pfhc.p3PC;set11.avg_Qfhc.p3PC;set11.min_Qfhc.p3PC;set11.max_Qfhc.p3PC;set11.avg_D.p3PC;set11.min_D.p3PC;set11.max_D.p3PC;set11.cos3PC;set11.UNBic;" +
            "set11.Ifh.i1C;set11.Ifh.i2C;set11.Ifh.i3C;set11.iTID1;set11.iTID2;set11.iTID3;" +
            "set12.avg_iL.i1C;set12.avg_iL.i2C;set12.avg_iL.i3C;set12.min_iL.i1C;set12.min_iL.i2C;set12.min_iL.i3C;set12.max_iL.i1C;set12.max_iL.i2C;set12.max_iL.i3C;" +
            "set12.avg_Pc.p3PC;set12.min_Pc.p3PC;set12.max_Pc.p3PC;set12.avg_Qc.p3PC;set12.min_Qc.p3PC;set12.max_Qc.p3PC;set12.avg_S.p3PC;set12.min_S.p3PC;set12.max_S.p3PC;set12.PF.PF3PC;" +
            "set12.avg_Pfhc.p3PC;set12.min_Pfhc.p3PC;set12.max_Pfhc.p3PC;set12.avg_Qfhc.p3PC;set12.min_Qfhc.p3PC;set12.max_Qfhc.p3PC;set12.avg_D.p3PC;set12.min_D.p3PC;set12.max_D.p3PC;set12.cos3PC;set12.UNBic;" +
            "set12.Ifh.i1C;set12.Ifh.i2C;set12.Ifh.i3C;set12.iTID1;set12.iTID2;set12.iTID3;" +
            "set13.avg_iL.i1C;set13.avg_iL.i2C;set13.avg_iL.i3C;set13.min_iL.i1C;set13.min_iL.i2C;set13.min_iL.i3C;set13.max_iL.i1C;set13.max_iL.i2C;set13.max_iL.i3C;" +
            "set13.avg_Pc.p3PC;set13.min_Pc.p3PC;set13.max_Pc.p3PC;set13.avg_Qc.p3PC;set13.min_Qc.p3PC;set13.max_Qc.p3PC;set13.avg_S.p3PC;set13.min_S.p3PC;set13.max_S.p3PC;set13.PF.PF3PC;" +
            "set13.avg_Pfhc.p3PC;set13.min_Pfhc.p3PC;set13.max_Pfhc.p3PC;set13.avg_Qfhc.p3PC;set13.min_Qfhc.p3PC;set13.max_Qfhc.p3PC;set13.avg_D.p3PC;set13.min_D.p3PC;set13.max_D.p3PC;set13.cos3PC;set13.UNBic;" +
            "set13.Ifh.i1C;set13.Ifh.i2C;set13.Ifh.i3C;set13.iTID1;set13.iTID2;set13.iTID3;" +
            "set14.avg_iL.i1C;set14.avg_iL.i2C;set14.avg_iL.i3C;set14.min_iL.i1C;set14.min_iL.i2C;set14.min_iL.i3C;set14.max_iL.i1C;set14.max_iL.i2C;set14.max_iL.i3C;" +
            "set14.avg_Pc.p3PC;set14.min_Pc.p3PC;set14.max_Pc.p3PC;set14.avg_Qc.p3PC;set14.min_Qc.p3PC;set14.max_Qc.p3PC;set14.avg_S.p3PC;set14.min_S.p3PC;set14.max_S.p3PC;set14.PF.PF3PC;" +
            "set14.avg_Pfhc.p3PC;set14.min_Pfhc.p3PC;set14.max_Pfhc.p3PC;set14.avg_Qfhc.p3PC;set14.min_Qfhc.p3PC;set14.max_Qfhc.p3PC;set14.avg_D.p3PC;set14.min_D.p3PC;set14.max_D.p3PC;set14.cos3PC;set14.UNBic;" +
            "set14.Ifh.i1C;set14.Ifh.i2C;set14.Ifh.i3C;set14.iTID1;set14.iTID2;set14.iTID3;" +
            "set15.avg_iL.i1C;set15.avg_iL.i2C;set15.avg_iL.i3C;set15.min_iL.i1C;set15.min_iL.i2C;set15.min_iL.i3C;set15.max_iL.i1C;set15.max_iL.i2C;set15.max_iL.i3C;" +
            "set15.avg_Pc.p3PC;set15.min_Pc.p3PC;set15.max_Pc.p3PC;set15.avg_Qc.p3PC;set15.min_Qc.p3PC;set15.max_Qc.p3PC;set15.avg_S.p3PC;set15.min_S.p3PC;set15.max_S.p3PC;set15.PF.PF3PC;" +
            "set15.avg_Pfhc.p3PC;set15.min_Pfhc.p3PC;set15.max_Pfhc.p3PC;set15.avg_Qfhc.p3PC;set15.min_Qfhc.p3PC;set15.max_Qfhc.p3PC;set15.avg_D.p3PC;set15.min_D.p3PC;set15.max_D.p3PC;set15.cos3PC;set15.UNBic;" +
            "set15.Ifh.i1C;set15.Ifh.i2C;set15.Ifh.i3C;set15.iTID1;set15.iTID2;set15.iTID3;" +
            "set16.avg_iL.i1C;set16.avg_iL.i2C;set16.avg_iL.i3C;set16.min_iL.i1C;set16.min_iL.i2C;set16.min_iL.i3C;set16.max_iL.i1C;set16.max_iL.i2C;set16.max_iL.i3C;" +
            "set16.avg_Pc.p3PC;set16.min_Pc.p3PC;set16.max_Pc.p3PC;set16.avg_Qc.p3PC;set16.min_Qc.p3PC;set16.max_Qc.p3PC;set16.avg_S.p3PC;set16.min_S.p3PC;set16.max_S.p3PC;set16.PF.PF3PC;" +
            "set16.avg_Pfhc.p3PC;set16.min_Pfhc.p3PC;set16.max_Pfhc.p3PC;set16.avg_Qfhc.p3PC;set16.min_Qfhc.p3PC;set16.max_Qfhc.p3PC;set16.avg_D.p3PC;set16.min_D.p3PC;set16.max_D.p3PC;set16.cos3PC;set16.UNBic;" +
            "set16.Ifh.i1C;set16.Ifh.i2C;set16.Ifh.i3C;set16.iTID1;set16.iTID2;set16.iTID3;" +

            "HarmU[0[2;HarmU[0[4;HarmU[0[6;HarmU[0[8;HarmU[0[10;HarmU[0[12;HarmU[0[14;HarmU[0[16;HarmU[0[18;HarmU[0[20;HarmU[0[22;HarmU[0[24;" +
            "HarmU[1[2;HarmU[1[4;HarmU[1[6;HarmU[1[8;HarmU[1[10;HarmU[1[12;HarmU[1[14;HarmU[1[16;HarmU[1[18;HarmU[1[20;HarmU[1[22;HarmU[1[24;" +
            "HarmU[2[2;HarmU[2[4;HarmU[2[6;HarmU[2[8;HarmU[2[10;HarmU[2[12;HarmU[2[14;HarmU[2[16;HarmU[2[18;HarmU[2[20;HarmU[2[22;HarmU[2[24;" +
            "HarmI[0[0;HarmI[0[2;HarmI[0[4;HarmI[0[6;HarmI[0[8;HarmI[0[10;HarmI[0[12;HarmI[0[14;HarmI[0[16;HarmI[0[18;HarmI[0[20;HarmI[0[22;HarmI[0[24;" +
            "HarmI[1[0;HarmI[1[2;HarmI[1[4;HarmI[1[6;HarmI[1[8;HarmI[1[10;HarmI[1[12;HarmI[1[14;HarmI[1[16;HarmI[1[18;HarmI[1[20;HarmI[1[22;HarmI[1[24;" +
            "HarmI[2[0;HarmI[2[2;HarmI[2[4;HarmI[2[6;HarmI[2[8;HarmI[2[10;HarmI[2[12;HarmI[2[14;HarmI[2[16;HarmI[2[18;HarmI[2[20;HarmI[2[22;HarmI[2[24;" +
            "HarmI[4[0;HarmI[4[2;HarmI[4[4;HarmI[4[6;HarmI[4[8;HarmI[4[10;HarmI[4[12;HarmI[4[14;HarmI[4[16;HarmI[4[18;HarmI[4[20;HarmI[4[22;HarmI[4[24;" +
            "HarmI[5[0;HarmI[5[2;HarmI[5[4;HarmI[5[6;HarmI[5[8;HarmI[5[10;HarmI[5[12;HarmI[5[14;HarmI[5[16;HarmI[5[18;HarmI[5[20;HarmI[5[22;HarmI[5[24;" +
            "HarmI[6[0;HarmI[6[2;HarmI[6[4;HarmI[6[6;HarmI[6[8;HarmI[6[10;HarmI[6[12;HarmI[6[14;HarmI[6[16;HarmI[6[18;HarmI[6[20;HarmI[6[22;HarmI[6[24;" +
            "HarmI[8[0;HarmI[8[2;HarmI[8[4;HarmI[8[6;HarmI[8[8;HarmI[8[10;HarmI[8[12;HarmI[8[14;HarmI[8[16;HarmI[8[18;HarmI[8[20;HarmI[8[22;HarmI[8[24;" +
            "HarmI[9[0;HarmI[9[2;HarmI[9[4;HarmI[9[6;HarmI[9[8;HarmI[9[10;HarmI[9[12;HarmI[9[14;HarmI[9[16;HarmI[9[18;HarmI[9[20;HarmI[9[22;HarmI[9[24;" +
            "HarmI[10[0;HarmI[10[2;HarmI[10[4;HarmI[10[6;HarmI[10[8;HarmI[10[10;HarmI[10[12;HarmI[10[14;HarmI[10[16;HarmI[10[18;HarmI[10[20;HarmI[10[22;HarmI[10[24;" +
            "HarmI[12[0;HarmI[12[2;HarmI[12[4;HarmI[12[6;HarmI[12[8;HarmI[12[10;HarmI[12[12;HarmI[12[14;HarmI[12[16;HarmI[12[18;HarmI[12[20;HarmI[12[22;HarmI[12[24;" +
            "HarmI[13[0;HarmI[13[2;HarmI[13[4;HarmI[13[6;HarmI[13[8;HarmI[13[10;HarmI[13[12;HarmI[13[14;HarmI[13[16;HarmI[13[18;HarmI[13[20;HarmI[13[22;HarmI[13[24;" +
            "HarmI[14[0;HarmI[14[2;HarmI[14[4;HarmI[14[6;HarmI[14[8;HarmI[14[10;HarmI[14[12;HarmI[14[14;HarmI[14[16;HarmI[14[18;HarmI[14[20;HarmI[14[22;HarmI[14[24;" +
            "HarmI[16[0;HarmI[16[2;HarmI[16[4;HarmI[16[6;HarmI[16[8;HarmI[16[10;HarmI[16[12;HarmI[16[14;HarmI[16[16;HarmI[16[18;HarmI[16[20;HarmI[16[22;HarmI[16[24;" +
            "HarmI[17[0;HarmI[17[2;HarmI[17[4;HarmI[17[6;HarmI[17[8;HarmI[17[10;HarmI[17[12;HarmI[17[14;HarmI[17[16;HarmI[17[18;HarmI[17[20;HarmI[17[22;HarmI[17[24;" +
            "HarmI[18[0;HarmI[18[2;HarmI[18[4;HarmI[18[6;HarmI[18[8;HarmI[18[10;HarmI[18[12;HarmI[18[14;HarmI[18[16;HarmI[18[18;HarmI[18[20;HarmI[18[22;HarmI[18[24;" +
            "HarmI[20[0;HarmI[20[2;HarmI[20[4;HarmI[20[6;HarmI[20[8;HarmI[20[10;HarmI[20[12;HarmI[20[14;HarmI[20[16;HarmI[20[18;HarmI[20[20;HarmI[20[22;HarmI[20[24;" +
            "HarmI[21[0;HarmI[21[2;HarmI[21[4;HarmI[21[6;HarmI[21[8;HarmI[21[10;HarmI[21[12;HarmI[21[14;HarmI[21[16;HarmI[21[18;HarmI[21[20;HarmI[21[22;HarmI[21[24;" +
            "HarmI[22[0;HarmI[22[2;HarmI[22[4;HarmI[22[6;HarmI[22[8;HarmI[22[10;HarmI[22[12;HarmI[22[14;HarmI[22[16;HarmI[22[18;HarmI[22[20;HarmI[22[22;HarmI[22[24;" +
            "HarmI[24[0;HarmI[24[2;HarmI[24[4;HarmI[24[6;HarmI[24[8;HarmI[24[10;HarmI[24[12;HarmI[24[14;HarmI[24[16;HarmI[24[18;HarmI[24[20;HarmI[24[22;HarmI[24[24;" +
            "HarmI[25[0;HarmI[25[2;HarmI[25[4;HarmI[25[6;HarmI[25[8;HarmI[25[10;HarmI[25[12;HarmI[25[14;HarmI[25[16;HarmI[25[18;HarmI[25[20;HarmI[25[22;HarmI[25[24;" +
            "HarmI[26[0;HarmI[26[2;HarmI[26[4;HarmI[26[6;HarmI[26[8;HarmI[26[10;HarmI[26[12;HarmI[26[14;HarmI[26[16;HarmI[26[18;HarmI[26[20;HarmI[26[22;HarmI[26[24;" +
            "HarmI[28[0;HarmI[28[2;HarmI[28[4;HarmI[28[6;HarmI[28[8;HarmI[28[10;HarmI[28[12;HarmI[28[14;HarmI[28[16;HarmI[28[18;HarmI[28[20;HarmI[28[22;HarmI[28[24;" +
            "HarmI[29[0;HarmI[29[2;HarmI[29[4;HarmI[29[6;HarmI[29[8;HarmI[29[10;HarmI[29[12;HarmI[29[14;HarmI[29[16;HarmI[29[18;HarmI[29[20;HarmI[29[22;HarmI[29[24;" +
            "HarmI[30[0;HarmI[30[2;HarmI[30[4;HarmI[30[6;HarmI[30[8;HarmI[30[10;HarmI[30[12;HarmI[30[14;HarmI[30[16;HarmI[30[18;HarmI[30[20;HarmI[30[22;HarmI[30[24;" +
            "HarmI[32[0;HarmI[32[2;HarmI[32[4;HarmI[32[6;HarmI[32[8;HarmI[32[10;HarmI[32[12;HarmI[32[14;HarmI[32[16;HarmI[32[18;HarmI[32[20;HarmI[32[22;HarmI[32[24;" +
            "HarmI[33[0;HarmI[33[2;HarmI[33[4;HarmI[33[6;HarmI[33[8;HarmI[33[10;HarmI[33[12;HarmI[33[14;HarmI[33[16;HarmI[33[18;HarmI[33[20;HarmI[33[22;HarmI[33[24;" +
            "HarmI[34[0;HarmI[34[2;HarmI[34[4;HarmI[34[6;HarmI[34[8;HarmI[34[10;HarmI[34[12;HarmI[34[14;HarmI[34[16;HarmI[34[18;HarmI[34[20;HarmI[34[22;HarmI[34[24;" +
            "HarmI[36[0;HarmI[36[2;HarmI[36[4;HarmI[36[6;HarmI[36[8;HarmI[36[10;HarmI[36[12;HarmI[36[14;HarmI[36[16;HarmI[36[18;HarmI[36[20;HarmI[36[22;HarmI[36[24;" +
            "HarmI[37[0;HarmI[37[2;HarmI[37[4;HarmI[37[6;HarmI[37[8;HarmI[37[10;HarmI[37[12;HarmI[37[14;HarmI[37[16;HarmI[37[18;HarmI[37[20;HarmI[37[22;HarmI[37[24;" +
            "HarmI[38[0;HarmI[38[2;HarmI[38[4;HarmI[38[6;HarmI[38[8;HarmI[38[10;HarmI[38[12;HarmI[38[14;HarmI[38[16;HarmI[38[18;HarmI[38[20;HarmI[38[22;HarmI[38[24;" +
            "HarmI[40[0;HarmI[40[2;HarmI[40[4;HarmI[40[6;HarmI[40[8;HarmI[40[10;HarmI[40[12;HarmI[40[14;HarmI[40[16;HarmI[40[18;HarmI[40[20;HarmI[40[22;HarmI[40[24;" +
            "HarmI[41[0;HarmI[41[2;HarmI[41[4;HarmI[41[6;HarmI[41[8;HarmI[41[10;HarmI[41[12;HarmI[41[14;HarmI[41[16;HarmI[41[18;HarmI[41[20;HarmI[41[22;HarmI[41[24;" +
            "HarmI[42[0;HarmI[42[2;HarmI[42[4;HarmI[42[6;HarmI[42[8;HarmI[42[10;HarmI[42[12;HarmI[42[14;HarmI[42[16;HarmI[42[18;HarmI[42[20;HarmI[42[22;HarmI[42[24;" +
            "HarmI[44[0;HarmI[44[2;HarmI[44[4;HarmI[44[6;HarmI[44[8;HarmI[44[10;HarmI[44[12;HarmI[44[14;HarmI[44[16;HarmI[44[18;HarmI[44[20;HarmI[44[22;HarmI[44[24;" +
            "HarmI[45[0;HarmI[45[2;HarmI[45[4;HarmI[45[6;HarmI[45[8;HarmI[45[10;HarmI[45[12;HarmI[45[14;HarmI[45[16;HarmI[45[18;HarmI[45[20;HarmI[45[22;HarmI[45[24;" +
            "HarmI[46[0;HarmI[46[2;HarmI[46[4;HarmI[46[6;HarmI[46[8;HarmI[46[10;HarmI[46[12;HarmI[46[14;HarmI[46[16;HarmI[46[18;HarmI[46[20;HarmI[46[22;HarmI[46[24;" +
            "HarmI[48[0;HarmI[48[2;HarmI[48[4;HarmI[48[6;HarmI[48[8;HarmI[48[10;HarmI[48[12;HarmI[48[14;HarmI[48[16;HarmI[48[18;HarmI[48[20;HarmI[48[22;HarmI[48[24;" +
            "HarmI[49[0;HarmI[49[2;HarmI[49[4;HarmI[49[6;HarmI[49[8;HarmI[49[10;HarmI[49[12;HarmI[49[14;HarmI[49[16;HarmI[49[18;HarmI[49[20;HarmI[49[22;HarmI[49[24;" +
            "HarmI[50[0;HarmI[50[2;HarmI[50[4;HarmI[50[6;HarmI[50[8;HarmI[50[10;HarmI[50[12;HarmI[50[14;HarmI[50[16;HarmI[50[18;HarmI[50[20;HarmI[50[22;HarmI[50[24;" +
            "HarmI[52[0;HarmI[52[2;HarmI[52[4;HarmI[52[6;HarmI[52[8;HarmI[52[10;HarmI[52[12;HarmI[52[14;HarmI[52[16;HarmI[52[18;HarmI[52[20;HarmI[52[22;HarmI[52[24;" +
            "HarmI[53[0;HarmI[53[2;HarmI[53[4;HarmI[53[6;HarmI[53[8;HarmI[53[10;HarmI[53[12;HarmI[53[14;HarmI[53[16;HarmI[53[18;HarmI[53[20;HarmI[53[22;HarmI[53[24;" +
            "HarmI[54[0;HarmI[54[2;HarmI[54[4;HarmI[54[6;HarmI[54[8;HarmI[54[10;HarmI[54[12;HarmI[54[14;HarmI[54[16;HarmI[54[18;HarmI[54[20;HarmI[54[22;HarmI[54[24;" +
            "HarmI[56[0;HarmI[56[2;HarmI[56[4;HarmI[56[6;HarmI[56[8;HarmI[56[10;HarmI[56[12;HarmI[56[14;HarmI[56[16;HarmI[56[18;HarmI[56[20;HarmI[56[22;HarmI[56[24;" +
            "HarmI[57[0;HarmI[57[2;HarmI[57[4;HarmI[57[6;HarmI[57[8;HarmI[57[10;HarmI[57[12;HarmI[57[14;HarmI[57[16;HarmI[57[18;HarmI[57[20;HarmI[57[22;HarmI[57[24;" +
            "HarmI[58[0;HarmI[58[2;HarmI[58[4;HarmI[58[6;HarmI[58[8;HarmI[58[10;HarmI[58[12;HarmI[58[14;HarmI[58[16;HarmI[58[18;HarmI[58[20;HarmI[58[22;HarmI[58[24;" +
            "HarmI[60[0;HarmI[60[2;HarmI[60[4;HarmI[60[6;HarmI[60[8;HarmI[60[10;HarmI[60[12;HarmI[60[14;HarmI[60[16;HarmI[60[18;HarmI[60[20;HarmI[60[22;HarmI[60[24;" +
            "HarmI[61[0;HarmI[61[2;HarmI[61[4;HarmI[61[6;HarmI[61[8;HarmI[61[10;HarmI[61[12;HarmI[61[14;HarmI[61[16;HarmI[61[18;HarmI[61[20;HarmI[61[22;HarmI[61[24;" +
            "HarmI[62[0;HarmI[62[2;HarmI[62[4;HarmI[62[6;HarmI[62[8;HarmI[62[10;HarmI[62[12;HarmI[62[14;HarmI[62[16;HarmI[62[18;HarmI[62[20;HarmI[62[22;HarmI[62[24;";

        /// <summary>
        /// This field starts as null, like every field without an initializer, until something
        /// assigns it.
        /// </summary>
        ExportConfig FocusedExportConfig;
        /// <summary>
        /// There is no initializer, so main is null until something assigns it. It is typed as
        /// Devices_Form rather than a base such as Form or Control, so anything stored here must be
        /// that type or derive from it.
        /// </summary>
        Devices_Form main;
        
        /// <summary>
        /// This is declared next to _Setting, which holds a single DBExport. The list and the
        /// single item are separate references, so replacing one does not update the other.
        /// </summary>
        List<DBExport> _ListSetting;
        
        /// <summary>
        /// bool fields already default to false. The initializer only makes the starting state
        /// explicit, the same state that InstrumentList_DontUpdate and treelist1_DontUpdate get
        /// implicitly.
        /// </summary>
        bool dataGridView1_DontUpdate = false;
        /// <summary>
        /// With no initializer, _Setting holds the default of DBExport. If DBExport is a reference
        /// type, reading any member before assignment throws NullReferenceException.
        /// </summary>
        DBExport _Setting;
        /// <summary>
        /// This is one flag for the whole panel. A bool records only that something changed, not
        /// what changed or how often, so clearing it once clears it for every earlier edit.
        /// </summary>
        bool changed;
        /// <summary>
        /// These are two separate collections, a List&lt;string&gt; and an object[]. Nothing in
        /// their types ties their lengths together.
        /// </summary>
        List<string> UserSetNames;
        /// <summary>
        /// Unlike UserSetNames, an object[] has a fixed length. Adding a name to the list does not
        /// grow this array, so an index that is valid for UserSetNames can fall outside
        /// UserSetValues. Elements are typed object, so reading a value back needs a cast, which
        /// fails at run time on a mismatched type.
        /// </summary>
        object[] UserSetValues;
        /// <summary>
        /// As a public field, this can be replaced from outside the panel at any time, with no
        /// setter or event to announce the change.
        /// </summary>
        public ENVIS.Facade.IDataSource DataSource;
        /// <summary>
        /// This is kept together with selExpType below. The two are independent fields, so each
        /// must be set on its own when the selection changes.
        /// </summary>
        ENVIS.Facade.IExportPlugin selExp;
        TypeOfObject selExpType;
        /// <summary>
        /// The type is written with its full namespace because QUADETOR.Types is not among the
        /// using directives, while QUADETOR.Remoting.Structures is.
        /// </summary>
        QUADETOR.Types.EFileType fileType;
        /// <summary>
        /// This flag shares its name with the InstrumentList tree below and starts false by
        /// default. As a plain bool it holds no count, so nested suppressions cannot be told apart,
        /// and the first reset to false ends all of them.
        /// </summary>
        bool InstrumentList_DontUpdate;
        /// <summary>
        /// This and SelectedRecordsMname have different element types, SmpMeasNameDB and
        /// MnameObject. They are distinct lists rather than two views of one.
        /// </summary>
        List<SmpMeasNameDB> SelectedRecords;
        /// <summary>
        /// Like SelectedRecords, this starts null. A null field and an empty
        /// List&lt;MnameObject&gt; are different states: reading Count or running foreach on the
        /// null one throws, while on the empty one it yields nothing.
        /// </summary>
        List<MnameObject> SelectedRecordsMname;
        /// <summary>
        /// The casing here, treelist1, differs from the control field treeList1. C# names are
        /// case-sensitive, so these are unrelated identifiers, and only the lower-case spelling
        /// refers to this bool.
        /// </summary>
        bool treelist1_DontUpdate;

        /// <summary>
        /// This is the Windows Forms designer container for non-visual components created with the
        /// control.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// This is a plain WinForms DataGridView among DevExpress controls, so it uses WinForms
        /// events and styling, not DevExpress ones. A DataGridViewTextBoxColumn cell displays its
        /// Value formatted as text, whatever the value's type.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridView1;
        /// <summary>
        /// The DockManager owns the layout of the dock panels. Saving or restoring where panels are
        /// docked goes through dockManager1, not through the individual panels.
        /// </summary>
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        /// <summary>
        /// A DevExpress DockPanel does not host controls directly. Its content goes into a
        /// ControlContainer, which is why dockPanel1_Container is declared next to it.
        /// </summary>
        private DevExpress.XtraBars.Docking.DockPanel dockPanel1;
        /// <summary>
        /// Controls placed here are children of the container, so they move with the dock panel
        /// when it docks, floats or auto-hides.
        /// </summary>
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        /// <summary>
        /// timer1 is public, unlike the other controls, so code outside the panel can start, stop
        /// or retime it directly.
        /// </summary>
        public System.Windows.Forms.Timer timer1;
        /// <summary>
        /// A TableLayoutPanel places each child in a row and column cell. Moving a control means
        /// changing its cell, because the panel overrides the child's Location.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// A GroupControl's visible caption comes from its Text property, so renaming this field
        /// does not change what the user sees.
        /// </summary>
        private DevExpress.XtraEditors.GroupControl groupControl3;
        /// <summary>
        /// Each item in a CheckedListBoxControl has a check state separate from the selection. An
        /// item can be checked without being selected, and selected without being checked.
        /// </summary>
        private DevExpress.XtraEditors.CheckedListBoxControl checkedListBoxControl1;
        private DevExpress.XtraEditors.PanelControl panelControl3;
        /// <summary>
        /// BTN_Archives and BTN_Usets are CheckButtons, which keep a pressed state, unlike the
        /// SimpleButtons further down.
        /// </summary>
        private DevExpress.XtraEditors.CheckButton BTN_Archives;
        /// <summary>
        /// A CheckButton's Checked state stays set until a click or code clears it. BTN_Archives
        /// and BTN_Usets act as mutually exclusive choices only if their GroupIndex values are
        /// shared.
        /// </summary>
        private DevExpress.XtraEditors.CheckButton BTN_Usets;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.GroupControl groupControl7;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        /// <summary>
        /// A DevExpress SpinEdit stores its Value as a decimal. Reading it, or UD_offset, UD_Hours
        /// and UD_Days, as a whole number needs an explicit conversion.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit spinEdit3;
        private DevExpress.XtraEditors.GroupControl groupControl2a;
        /// <summary>
        /// Like spinEdit3, this SpinEdit holds a decimal Value. The range the user can enter is set
        /// by its Properties.MinValue and MaxValue, not by the field type.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit UD_offset;
        private DevExpress.XtraEditors.LabelControl label2;
        /// <summary>
        /// A WinForms DateTimePicker's Value is a full DateTime, even when the control only
        /// displays a time of day. The date part comes along unless it is discarded.
        /// </summary>
        private System.Windows.Forms.DateTimePicker DTP_SendTime;
        private DevExpress.XtraEditors.GroupControl groupControl6;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        /// <summary>
        /// UD_Hours and UD_Days are separate editors. Any combined period is taken from both
        /// values.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit UD_Hours;
        /// <summary>
        /// The days editor does not roll over into the hours editor. As total hours, 0 days and 30
        /// hours equals 1 day and 6 hours, since 0×24+30 = 1×24+6 = 30.
        /// </summary>
        private DevExpress.XtraEditors.SpinEdit UD_Days;
        private DevExpress.XtraEditors.LabelControl label3;
        private DevExpress.XtraEditors.LabelControl label4;
        /// <summary>
        /// A ComboBoxEdit reports SelectedIndex -1 when nothing is chosen. By default the user can
        /// also type text that matches no item, unless TextEditStyle is set to DisableTextEditor.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit2;
        private DevExpress.XtraEditors.GroupControl groupControl5;
        /// <summary>
        /// A ListBoxControl reports SelectedIndex -1 when no item is selected, so indexing Items
        /// with it unchecked throws ArgumentOutOfRangeException.
        /// </summary>
        private DevExpress.XtraEditors.ListBoxControl listBoxControl1;
        /// <summary>
        /// A SimpleButton keeps no state. Every click raises Click again, so a repeated click runs
        /// the handler again unless the button is disabled in between.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        /// <summary>
        /// Despite the name, this is a DevExpress HyperlinkLabelControl, not a WinForms LinkLabel.
        /// Its link click arrives through DevExpress events such as HyperlinkClick.
        /// </summary>
        private DevExpress.XtraEditors.HyperlinkLabelControl linkLabel1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        /// <summary>
        /// BTN_enable and BTN_disable are two separate buttons, not one toggle. Nothing in their
        /// types links their Enabled states, so both can be enabled at once unless code sets them
        /// together.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton BTN_disable;
        private DevExpress.XtraEditors.SimpleButton BTN_enable;
        private DevExpress.XtraEditors.SimpleButton BTN_backupNow;
        private DevExpress.XtraEditors.SimpleButton BTN_remove;
        /// <summary>
        /// BTN_saveNew and BTN_save are separate controls with separate Click events. Nothing in
        /// their declarations decides which one runs for a given edit.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton BTN_saveNew;
        private DevExpress.XtraEditors.SimpleButton BTN_save;
        /// <summary>
        /// Despite the name, this is a DevExpress GroupControl, not a WinForms GroupBox, so its
        /// caption and appearance use DevExpress properties.
        /// </summary>
        private DevExpress.XtraEditors.GroupControl groupBox1;
        /// <summary>
        /// A WinForms ListBox reports SelectedIndex -1 when no recipient is selected. Removing by
        /// that index without a check calls RemoveAt(-1), which throws ArgumentOutOfRangeException.
        /// </summary>
        private DevExpress.XtraEditors.SimpleButton BTN_RmvEml;
        private DevExpress.XtraEditors.SimpleButton BTN_AddEml;
        /// <summary>
        /// This TextBox accepts any text. It is not restricted to e-mail addresses.
        /// </summary>
        private System.Windows.Forms.TextBox TXB_AddMail;
        private DevExpress.XtraEditors.LabelControl label9;
        /// <summary>
        /// A WinForms ListBox does not reject duplicate items on its own, so the same recipient can
        /// appear twice unless the text is checked before adding.
        /// </summary>
        private System.Windows.Forms.ListBox LB_Emails;
        /// <summary>
        /// LL_SMTPConfig is public, like timer1, so other forms can reach this link directly.
        /// </summary>
        public DevExpress.XtraEditors.HyperlinkLabelControl LL_SMTPConfig;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        /// <summary>
        /// A TreeList shows nodes in a hierarchy with one cell per column. A TreeListColumn belongs
        /// to whichever TreeList it is added to, not to a tree chosen by its field name.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList treeList1;
        /// <summary>
        /// What a TreeListColumn displays is set by its FieldName property. The field names
        /// treeListColumn3 to treeListColumn6 say nothing about the data these columns bind to.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn3;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn4;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn5;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn6;
        /// <summary>
        /// A repository item is an editor template shared by reference. Every column that uses
        /// repositoryItemTextEdit2 gets the same settings, so one change affects all of them.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colData;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        /// <summary>
        /// listBoxControl2, simpleButton2 and linkLabel2 are a second set of the same control types
        /// as listBoxControl1, simpleButton1 and linkLabel1. Each control raises its own events, so
        /// a handler attached to one set does not fire for the other.
        /// </summary>
        private DevExpress.XtraEditors.ListBoxControl listBoxControl2;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private DevExpress.XtraEditors.HyperlinkLabelControl linkLabel2;
        /// <summary>
        /// An AutoHideContainer holds dock panels collapsed along one edge. A panel inside it stays
        /// hidden until the user hovers over or clicks its tab.
        /// </summary>
        private DevExpress.XtraBars.Docking.AutoHideContainer hideContainerBottom;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        /// <summary>
        /// A marquee bar shows activity only. It has no position or percentage to report progress.
        /// </summary>
        private DevExpress.XtraEditors.MarqueeProgressBarControl marqueeProgressBarControl1;
        /// <summary>
        /// InstrumentList is a second TreeList, separate from treeList1. Focus, selection and
        /// checks in one tree do not change the other.
        /// </summary>
        private DevExpress.XtraTreeList.TreeList InstrumentList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
        /// <summary>
        /// Like treeListColumn1 and treeListColumn2, these columns show whatever their FieldName
        /// properties name, whatever the field names Id and Alias suggest.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnAlias;
        /// <summary>
        /// As with repositoryItemTextEdit2, this editor template is shared by every column that
        /// uses it, so its settings apply to all of them at once.
        /// </summary>
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraEditors.SimpleButton simpleButton5;
        private DevExpress.XtraEditors.SimpleButton simpleButton3;
        private DevExpress.XtraEditors.SimpleButton simpleButton4;
        /// <summary>
        /// These seven designer columns set the grid layout. Their field names are the column
        /// object names, not data bindings.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn DBName;
        private System.Windows.Forms.DataGridViewTextBoxColumn BackupMethod;
        private System.Windows.Forms.DataGridViewTextBoxColumn FileName;
        private System.Windows.Forms.DataGridViewTextBoxColumn BackupPeriod;
        /// <summary>
        /// A DateTime placed in a text box cell is shown through the cell style's Format, or
        /// through the current culture's default pattern when no Format is set, so the displayed
        /// text can differ between machines.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn NextBackup;
        private System.Windows.Forms.DataGridViewTextBoxColumn LastResult;
        /// <summary>
        /// These are WinForms grid columns, so a cell in them is reached through a row's Cells
        /// collection, either by index or by the column's Name.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn State;
        private DevExpress.XtraEditors.GroupControl groupControl9;
        /// <summary>
        /// These are four independent ComboBoxEdits. Each has its own selection and its own empty
        /// state when nothing is chosen.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cbMainAgg;
        private DevExpress.XtraEditors.LabelControl label6;
        private DevExpress.XtraEditors.LabelControl label5;
        private DevExpress.XtraEditors.LabelControl label1;
        private DevExpress.XtraEditors.ComboBoxEdit cbELMAgg;
        private DevExpress.XtraEditors.ComboBoxEdit cbPQMainAgg;
        /// <summary>
        /// When text editing is allowed, EditValue returns whatever text the user typed, even if it
        /// matches no item. That differs from SelectedItem, which stays null for such text.
        /// </summary>
        private DevExpress.XtraEditors.ComboBoxEdit cbEType;
    }
}
