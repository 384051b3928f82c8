using QUADETOR.Structures.Calibrators;

namespace QUADETOR.GUILib
{
    partial class Calibration_EN_61557_12
    {
        private delegate void MyDelegate ();
        private delegate void SimpleDelegate ();
        public partial class CBrno
        {
            public void SetState (int st)
            {
                if (measure == false)
                    return;
                switch (st)
                {
                    case 1:
                        FlukeKalibrator.SendCmd ("OUTPut OFF");
                        FlukeKalibrator.SendCmd ("PHASe1:CURRent OFF");
                        FlukeKalibrator.SendCmd ("PHASe2:CURRent OFF");
                        FlukeKalibrator.SendCmd ("PHASe3:CURRent OFF");
                        FlukeKalibrator.SendCmd ("PHASe1:VOLTage ON");
                        FlukeKalibrator.SendCmd ("PHASe2:VOLTage ON");
                        FlukeKalibrator.SendCmd ("PHASe3:VOLTage ON");
                        FlukeKalibrator.SendCmd ("PHAS1:VOLT:RANG 23,336");
                        FlukeKalibrator.SendCmd ("PHAS2:VOLT:RANG 23,336");
                        FlukeKalibrator.SendCmd ("PHAS3:VOLT:RANG 23,336");
                        FlukeKalibrator.SendCmd ("PHASe1:VOLT:MHAR:CLEar");
                        FlukeKalibrator.SendCmd ("PHASe2:VOLT:MHAR:CLEar");
                        FlukeKalibrator.SendCmd ("PHASe3:VOLT:MHAR:CLEar");
                        System.Threading.Thread.Sleep (4000);
                        FlukeKalibrator.SendCmd ("PHAS1:VOLT:MHAR:HARM1 " + Unom.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "," + 0.0.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                        FlukeKalibrator.SendCmd ("PHAS2:VOLT:MHAR:HARM1 " + Unom.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "," + 120.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                        FlukeKalibrator.SendCmd ("PHAS3:VOLT:MHAR:HARM1 " + Unom.ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "," + (-120).ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                        System.Threading.Thread.Sleep (2000);
                        FlukeKalibrator.SendCmd ("PHAS1:VOLT:MHAR:AMPL " + (Unom).ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                        FlukeKalibrator.SendCmd ("PHAS2:VOLT:MHAR:AMPL " + (Unom).ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                        FlukeKalibrator.SendCmd ("PHAS3:VOLT:MHAR:AMPL " + (Unom).ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                        FlukeKalibrator.SendCmd ("UNIT:ANGL DEG");
                        FlukeKalibrator.SendCmd ("UNIT:MHAR:CURR ABS");
                        FlukeKalibrator.SendCmd ("UNIT:MHAR:VOLT ABS");
                        System.Threading.Thread.Sleep (1000);
                        FlukeKalibrator.SendCmd ("PHASe1:VOLT:FLIC:STAT OFF");
                        FlukeKalibrator.SendCmd ("PHASe2:VOLT:FLIC:STAT OFF");
                        FlukeKalibrator.SendCmd ("PHASe3:VOLT:FLIC:STAT OFF");
                        System.Threading.Thread.Sleep (1000);
                        FlukeKalibrator.SendCmd ("PHASe1:VOLT:IHAR:STAT OFF");
                        FlukeKalibrator.SendCmd ("PHASe2:VOLT:IHAR:STAT OFF");
                        FlukeKalibrator.SendCmd ("PHASe3:VOLT:IHAR:STAT OFF");
                        FlukeKalibrator.SendCmd ("PHASe1:VOLT:IHAR:SIGN1 OFF");
                        FlukeKalibrator.SendCmd ("PHASe2:VOLT:IHAR:SIGN1 OFF");
                        FlukeKalibrator.SendCmd ("PHASe3:VOLT:IHAR:SIGN1 OFF");
                        FlukeKalibrator.SendCmd ("PHASe1:VOLT:IHAR:SIGN2 OFF");
                        FlukeKalibrator.SendCmd ("PHASe2:VOLT:IHAR:SIGN2 OFF");
                        FlukeKalibrator.SendCmd ("PHASe3:VOLT:IHAR:SIGN2 OFF");
                        System.Threading.Thread.Sleep (2000);
                        FlukeKalibrator.SendCmd ("FREQ 50");
                        System.Threading.Thread.Sleep (3000);
                        break;
                    case 2:
                        FlukeKalibrator.SendCmd ("OUTPut OFF");
                        FlukeKalibrator.SendCmd ("PHASe1:VOLTage ON");
                        FlukeKalibrator.SendCmd ("PHASe2:VOLTage ON");
                        FlukeKalibrator.SendCmd ("PHASe3:VOLTage ON");
                        FlukeKalibrator.SendCmd ("PHAS1:VOLT:RANG 23,336");
                        FlukeKalibrator.SendCmd ("PHAS2:VOLT:RANG 23,336");
                        FlukeKalibrator.SendCmd ("PHAS3:VOLT:RANG 23,336");
                        System.Threading.Thread.Sleep (2000);
                        FlukeKalibrator.SendCmd ("PHASe1:VOLT:MHARmonics ON");
                        FlukeKalibrator.SendCmd ("PHASe2:VOLT:MHARmonics ON");
                        FlukeKalibrator.SendCmd ("PHASe3:VOLT:MHARmonics ON");
                        System.Threading.Thread.Sleep (2000);
                        FlukeKalibrator.SendCmd ("PHASe1:VOLT:MHAR:CLEar");
                        FlukeKalibrator.SendCmd ("PHASe2:VOLT:MHAR:CLEar");
                        FlukeKalibrator.SendCmd ("PHASe3:VOLT:MHAR:CLEar");
                        System.Threading.Thread.Sleep (3000);
                        FlukeKalibrator.SendCmd ("PHAS1:VOLT:MHAR:HARM1 " + (Unom * 0.73f).ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "," + 0.0.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                        FlukeKalibrator.SendCmd ("PHAS2:VOLT:MHAR:HARM1 " + (Unom * 0.80f).ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "," + 120.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                        FlukeKalibrator.SendCmd ("PHAS3:VOLT:MHAR:HARM1 " + (Unom * 0.87f).ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "," + (-120).ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                        FlukeKalibrator.SendCmd ("UNIT:ANGL DEG");
                        FlukeKalibrator.SendCmd ("UNIT:MHAR:CURR ABS");
                        FlukeKalibrator.SendCmd ("UNIT:MHAR:VOLT ABS");
                        System.Threading.Thread.Sleep (1000);
                        FlukeKalibrator.SendCmd ("PHASe1:VOLT:IHAR:STAT ON");
                        FlukeKalibrator.SendCmd ("PHASe2:VOLT:IHAR:STAT ON");
                        FlukeKalibrator.SendCmd ("PHASe3:VOLT:IHAR:STAT ON");
                        FlukeKalibrator.SendCmd ("PHASe1:VOLT:IHAR:SIGN1 ON ," + (Unom * 0.01f).ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "," + 367.5f.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                        FlukeKalibrator.SendCmd ("PHASe2:VOLT:IHAR:SIGN1 ON ," + (Unom * 0.01f).ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "," + 367.5f.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                        FlukeKalibrator.SendCmd ("PHASe3:VOLT:IHAR:SIGN1 ON ," + (Unom * 0.01f).ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "," + 367.5f.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                        FlukeKalibrator.SendCmd ("PHASe1:VOLT:IHAR:SIGN2 OFF");
                        FlukeKalibrator.SendCmd ("PHASe2:VOLT:IHAR:SIGN2 OFF");
                        FlukeKalibrator.SendCmd ("PHASe3:VOLT:IHAR:SIGN2 OFF");
                        System.Threading.Thread.Sleep (2000);
                        FlukeKalibrator.SetFlicker (39,true,0.894,false,true);
                        System.Threading.Thread.Sleep (4000);
                        FlukeKalibrator.Gvalues.Uh.Clear ();
                        FlukeKalibrator.Gvalues.Uh.Add (new FlukeKalibrator.Gvalues.SHarm (3, Unom * 0.10f, 0.0f));
                        FlukeKalibrator.Gvalues.Uh.Add (new FlukeKalibrator.Gvalues.SHarm (5, Unom * 0.05f, 0.0f));
                        FlukeKalibrator.Gvalues.Uh.Add (new FlukeKalibrator.Gvalues.SHarm (29, Unom * 0.05f, 0.0f));
                        FlukeKalibrator.SetHarmonics3PU ();
                        System.Threading.Thread.Sleep (1000);
                        FlukeKalibrator.SendCmd ("FREQ 49");
                        System.Threading.Thread.Sleep (3000);
                        break;
                    case 3:
                        FlukeKalibrator.SendCmd ("OUTPut OFF");
                        FlukeKalibrator.SendCmd ("PHASe1:VOLT:MHAR:CLEar");
                        FlukeKalibrator.SendCmd ("PHASe2:VOLT:MHAR:CLEar");
                        FlukeKalibrator.SendCmd ("PHASe3:VOLT:MHAR:CLEar");
                        System.Threading.Thread.Sleep (3000);
                        FlukeKalibrator.SendCmd ("PHASe1:VOLTage ON");
                        FlukeKalibrator.SendCmd ("PHASe2:VOLTage ON");
                        FlukeKalibrator.SendCmd ("PHASe3:VOLTage ON");
                        FlukeKalibrator.SendCmd ("PHAS1:VOLT:RANG 56,1008");
                        FlukeKalibrator.SendCmd ("PHAS2:VOLT:RANG 56,1008");
                        FlukeKalibrator.SendCmd ("PHAS3:VOLT:RANG 56,1008");
                        System.Threading.Thread.Sleep (2000);
                        FlukeKalibrator.SendCmd ("PHASe1:VOLT:MHARmonics ON");
                        FlukeKalibrator.SendCmd ("PHASe2:VOLT:MHARmonics ON");
                        FlukeKalibrator.SendCmd ("PHASe3:VOLT:MHARmonics ON");
                        System.Threading.Thread.Sleep (2000);
                        FlukeKalibrator.SendCmd ("PHAS1:VOLT:MHAR:HARM1 " + (Unom * 1.52f).ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "," + 0.0.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                        FlukeKalibrator.SendCmd ("PHAS2:VOLT:MHAR:HARM1 " + (Unom * 1.40f).ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "," + 120.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                        FlukeKalibrator.SendCmd ("PHAS3:VOLT:MHAR:HARM1 " + (Unom * 1.28f).ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "," + (-120).ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                        FlukeKalibrator.SendCmd ("UNIT:ANGL DEG");
                        FlukeKalibrator.SendCmd ("UNIT:MHAR:CURR ABS");
                        FlukeKalibrator.SendCmd ("UNIT:MHAR:VOLT ABS");
                        System.Threading.Thread.Sleep (1000);
                        FlukeKalibrator.SendCmd ("PHASe1:VOLT:IHAR:STAT ON");
                        FlukeKalibrator.SendCmd ("PHASe2:VOLT:IHAR:STAT ON");
                        FlukeKalibrator.SendCmd ("PHASe3:VOLT:IHAR:STAT ON");
                        FlukeKalibrator.SendCmd ("PHASe1:VOLT:IHAR:SIGN1 ON ," + (Unom * 0.01f).ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "," + 178.5f.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                        FlukeKalibrator.SendCmd ("PHASe2:VOLT:IHAR:SIGN1 ON ," + (Unom * 0.01f).ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "," + 178.5f.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                        FlukeKalibrator.SendCmd ("PHASe3:VOLT:IHAR:SIGN1 ON ," + (Unom * 0.01f).ToString(System.Globalization.NumberFormatInfo.InvariantInfo) + "," + 178.5f.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
                        FlukeKalibrator.SendCmd ("PHASe1:VOLT:IHAR:SIGN2 OFF");
                        FlukeKalibrator.SendCmd ("PHASe2:VOLT:IHAR:SIGN2 OFF");
                        FlukeKalibrator.SendCmd ("PHASe3:VOLT:IHAR:SIGN2 OFF");
                        System.Threading.Thread.Sleep (2000);
                        FlukeKalibrator.SetFlicker (110,true,2.888,false,true);
                        System.Threading.Thread.Sleep (4000);
                        FlukeKalibrator.Gvalues.Uh.Clear ();
                        FlukeKalibrator.Gvalues.Uh.Add (new FlukeKalibrator.Gvalues.SHarm (7, Unom * 0.10f, 180.0f));
                        FlukeKalibrator.Gvalues.Uh.Add (new FlukeKalibrator.Gvalues.SHarm (13, Unom * 0.05f, 0.0f));
                        FlukeKalibrator.Gvalues.Uh.Add (new FlukeKalibrator.Gvalues.SHarm (25, Unom * 0.05f, 0.0f));
                        FlukeKalibrator.SetHarmonics3PU ();
                        System.Threading.Thread.Sleep (2000);
                        FlukeKalibrator.SendCmd ("FREQ 51");
                        System.Threading.Thread.Sleep (3000);
                        break;
                }
            }
        }
    }
}
