/*
 * Drives a digital I/O check for the calibration form. Test_51_IO writes output patterns to the
 * device through devM.SetData and compares the two readback values in Data.Values with the pattern
 * that each wiring variant expects. Klasa_IO picks the variant, and the method works as a step
 * machine whose position the caller keeps in krok2. Each call either returns with krok2 unchanged
 * while the readback does not yet match, or moves on one step, writes the next pattern and logs it
 * to KRP.Report. Writes are retried a bounded number of times or until KRP.SkipTask is set, and
 * pokracuj becomes true when a sequence completes.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using QUADETOR;
using QUADETOR.Communication;
using QUADETOR.GUILib;
using QUADETOR.GUILib.TT;
using QUADETOR.Lib;
using QUADETOR.Structures.SMP;
using log4net;
using System;
using System.Windows.Forms;

namespace ENVIS.Daq
{
  public partial class TesterCalibrationForm : XtraForm
  {
    #region Private properties

    /// <summary>
    /// mgr pro zarizeni
    /// </summary>
    private  DeviceManager devM;
    /// <summary>
    /// Selects which I/O sequence Test_51_IO runs. Values 0 to 8 each have a branch; any other
    /// value makes the method return without writing anything or changing krok2 or pokracuj. The
    /// initial 0 selects the shifting-bit sequence.
    /// </summary>
    private int Klasa_IO = 0;
    /// <summary>
    /// Number of output steps in the Klasa_IO 1 sequence. Zero or a negative value means no output
    /// step is written, only the two OFF writes.
    /// </summary>
    private int Klasa_IO_CNT = 0;
    /// <summary>
    /// Starting bit pattern for the second SetInput argument in the Klasa_IO 1 sequence. It is
    /// shifted left by one after each output step.
    /// </summary>
    private int Klasa_IO_IOL = 0;
    /// <summary>
    /// Starting bit pattern for the first SetInput argument in the Klasa_IO 1 sequence, shifted
    /// together with Klasa_IO_IOL. With 1 and a count of 3, the first argument is 1, 2, then 4.
    /// </summary>
    private int Klasa_IO_IOR = 0;
    /// <summary>
    /// Supplies SkipTask, which cuts every write retry short, and Report, which receives a line for
    /// each write and each confirmed input.
    /// </summary>
    private KalibrationReportPanel KRP;
    private Boolean I4 = false;

    #endregion

    #region I/O test
    /// <summary>
    ///  Testování IO - kontrola statusu
    /// </summary>
    void Test_51_IO(ref int krok2, ref int cnt, ref SimonI2KalibrationPhase Data, ref bool pokracuj)
    {

      #region IO standard

      // Variant 4 compares only the low two bits of Values[0], cast to int so it can be masked, so
      // higher input bits do not hold the sequence up. Values[1] must equal the pattern written.
      // The sequence is OFF, output 1 expecting 1, output 2 expecting 2, then OFF and done.
      if (Klasa_IO == 4)
      {
        // Each case first checks the readback for the previous write. On a mismatch it breaks with
        // krok2 unchanged, so the same check repeats on the next call. Because case 0 shares the
        // default label, an unknown krok2 restarts from the OFF write.
        switch (krok2)
        {
          case 0:
          default:
            //vypnuti
            cnt = 0;
            // Pattern 0 switches every output off before any input is checked.
            Data.SetInput(0, 0, 0, 0);
            // Retry loop: cnt is tested after each failed SetData, so at most 12 attempts are made
            // (cnt 0 through 11), or fewer once SkipTask is set. The step continues whether or not
            // the last attempt succeeded.
            while (!devM.SetData(Data))
            {
              if (cnt++ > 10 || KRP.SkipTask)
                break;
            }
            KRP.Report.AddAction("IO - OFF");
            // The one-second pause follows the write. The readback for that write is only checked
            // on a later call.
            System.Threading.Thread.Sleep(1000);
            krok2 = 1;
            break;

          // Accepts the OFF state only when both masked input bits and the echoed output value are
          // zero.
          case 1:
            // kontrola
            if ((((int)Data.Values[0] & 3) != 0) || (Data.Values[1] != 0))
              break;

            KRP.Report.AddAction("I - OFF");

            //zapnout I0->O0 
            cnt = 0;
            // Value 1 sets the first output bit. Case 2 expects it back as 1 in both the masked
            // input and Values[1].
            Data.SetInput(1, 0, 0, 0);
            while (!devM.SetData(Data))
            {
              if (cnt++ > 10 || KRP.SkipTask)
                break;
            }
            KRP.Report.AddAction("IO - O1->I1");
            System.Threading.Thread.Sleep(1000);
            krok2 = 2;
            break;
          case 2:
            // Example: after SetInput(1), a Values[0] of 5 passes here because 5 & 3 is 1. Any
            // Values[1] other than 1 keeps the step waiting.
            if (((int)Data.Values[0] & 3) != 1 || Data.Values[1] != 1)
              break;

            KRP.Report.AddAction("I1 - ON");
            cnt = 0;
            Data.SetInput(2, 0, 0, 0);
            while (!devM.SetData(Data))
            {
              if (cnt++ > 10 || KRP.SkipTask)
                break;
            }
            KRP.Report.AddAction("IO - O2->I2");
            System.Threading.Thread.Sleep(1000);
            krok2 = 3;
            break;
          case 3:
            if (((int)Data.Values[0] & 3) != 2 || Data.Values[1] != 2)
              break;

            KRP.Report.AddAction("I2 - ON");
            //vypnout 
            cnt = 0;
            // Final OFF write. pokracuj signals completion without waiting for a readback of the
            // zero pattern.
            Data.SetInput(0, 0, 0, 0);
            while (!devM.SetData(Data))
            {
              if (cnt++ > 10 || KRP.SkipTask)
                break;
            }
            KRP.Report.AddAction("IO - OFF");

            pokracuj = true;
            break;

        }
      }
      #endregion
      #region IO pro 461 (4 a 6)
      // Variants 3, 5 and 6 share steps 0 to 5, in which each output drives two input bits. For
      // example, output 1 must read back as 5 (bits 0 and 2) and output 2 as 10 (bits 1 and 3).
      // After step 5, variant 3 stops, variant 5 continues at case 6 and variant 6 jumps to case
      // 10.
      if (Klasa_IO == 3 || Klasa_IO == 5 || Klasa_IO == 6)
      {
        switch (krok2)
        {
          case 0:
          default:
            //vypnuti IO
            cnt = 0;
            Data.SetInput(0, 0, 0, 0);
            while (!devM.SetData(Data))
            {
              if (cnt++ > 10 || KRP.SkipTask)
                break;
            }
            KRP.Report.AddAction("IO - OFF");
            System.Threading.Thread.Sleep(1000);
            krok2 = 1;
            break;

          // Unlike variant 4, the whole of Values[0] must be zero here, not just its low bits.
          case 1:
            // kontrola
            if (Data.Values[0] != 0 || Data.Values[1] != 0)
              break;

            KRP.Report.AddAction("I - OFF");

            //zapnout I0->O0 
            cnt = 0;
            Data.SetInput(1, 0, 0, 0);
            while (!devM.SetData(Data))
            {
              if (cnt++ > 10 || KRP.SkipTask)
                break;
            }
            KRP.Report.AddAction("IO - O1->I3");
            System.Threading.Thread.Sleep(1000);
            krok2 = 2;
            break;
          case 2:
            // Output 1 is confirmed only when the inputs read exactly 5 and Values[1] echoes 1.
            // Any extra or missing input bit keeps the step waiting.
            if (Data.Values[0] != 5 || Data.Values[1] != 1)
              break;

            KRP.Report.AddAction("I3 - ON");
            cnt = 0;
            Data.SetInput(2, 0, 0, 0);
            while (!devM.SetData(Data))
            {
              if (cnt++ > 10 || KRP.SkipTask)
                break;
            }
            KRP.Report.AddAction("IO - O2->I4");
            System.Threading.Thread.Sleep(1000);
            krok2 = 3;
            break;
          case 3:
            if (Data.Values[0] != 10 || Data.Values[1] != 2)
              break;

            KRP.Report.AddAction("I4 - ON");

            cnt = 0;
            // Value 4 is the third output bit. The operator prompt comes after the write and the
            // sleep, so case 4 checks the result on a call after the prompt returns.
            Data.SetInput(4, 0, 0, 0);
            while (!devM.SetData(Data))
            {
              if (cnt++ > 10 || KRP.SkipTask)
                break;
            }
            KRP.Report.AddAction("IO - O3->I1");
            System.Threading.Thread.Sleep(1000);
            AdvancedMessageBox.Show("Prohodte polaritu (+  -)  Prepinac poloha II", null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
            krok2 = 4;
            break;
          case 4:
            // Output 3 must again read back as 5 on the inputs, this time with Values[1] equal to
            // 4.
            if (Data.Values[0] != 5 || Data.Values[1] != 4)
              break;

            KRP.Report.AddAction("I1 - ON");
            cnt = 0;
            Data.SetInput(8, 0, 0, 0);
            while (!devM.SetData(Data))
            {
              if (cnt++ > 10 || KRP.SkipTask)
                break;
            }
            KRP.Report.AddAction("IO - O4->I2");
            System.Threading.Thread.Sleep(1000);
            krok2 = 5;
            break;
          case 5:
            if (Data.Values[0] != 10 || Data.Values[1] != 8)
              break;

            KRP.Report.AddAction("I2 - ON");
            // Branches on the variant. Variant 5 adds output 5 and goes to case 6, variant 6 adds
            // output 5 and goes to case 10, and variant 3 switches off and finishes.
            if (Klasa_IO == 5)
            {
              cnt = 0;
              Data.SetInput(16, 0, 0, 0);
              while (!devM.SetData(Data))
              {
                if (cnt++ > 10 || KRP.SkipTask)
                  break;
              }
              KRP.Report.AddAction("IO - O5->I4");
              System.Threading.Thread.Sleep(1000);
              AdvancedMessageBox.Show("Prohodte polaritu (+  -)", null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
              krok2 = 6;
            }
            else if (Klasa_IO == 6)
            {
              cnt = 0;
              Data.SetInput(16, 0, 0, 0);
              while (!devM.SetData(Data))
              {
                if (cnt++ > 10 || KRP.SkipTask)
                  break;
              }
              KRP.Report.AddAction("IO - O5->I3");
              System.Threading.Thread.Sleep(1000);
              AdvancedMessageBox.Show("Normalni polarita (+  -)  Prepinac poloha I", null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
              // Variant 6 continues at case 10 rather than case 6 because it expects output 5 to
              // read back as 4 on the inputs, not 8.
              krok2 = 10;
            }
            else
            {
              //vypnout 
              cnt = 0;
              Data.SetInput(0, 0, 0, 0);
              while (!devM.SetData(Data))
              {
                if (cnt++ > 10 || KRP.SkipTask)
                  break;
              }
              KRP.Report.AddAction("IO - OFF");

              pokracuj = true;
            }
            break;
          case 6:
            // Variant 5: output 5 (value 16) is expected to read back as 8 on the inputs.
            if (Data.Values[0] != 8 || Data.Values[1] != 16)
              break;

            KRP.Report.AddAction("I4 - ON");
            cnt = 0;
            Data.SetInput(32, 0, 0, 0);
            while (!devM.SetData(Data))
            {
              if (cnt++ > 10 || KRP.SkipTask)
                break;
            }
            KRP.Report.AddAction("IO - O6->I3");
            System.Threading.Thread.Sleep(1000);
            krok2 = 7;
            break;

          case 7:
            // Output 6 (value 32) is expected to read back as 4. After this check the variant
            // switches off and finishes.
            if (Data.Values[0] != 4 || Data.Values[1] != 32)
              break;

            KRP.Report.AddAction("I3 - ON");
            //vypnout 
            cnt = 0;
            Data.SetInput(0, 0, 0, 0);
            while (!devM.SetData(Data))
            {
              if (cnt++ > 10 || KRP.SkipTask)
                break;
            }
            KRP.Report.AddAction("IO - OFF");

            pokracuj = true;
            break;
          case 10:
            // Variant 6: output 5 reads back as 4. Output 6 is then written, and case 11 expects
            // it as 8.
            if (Data.Values[0] != 4 || Data.Values[1] != 16)
              break;

            KRP.Report.AddAction("I3 - ON");
            cnt = 0;
            Data.SetInput(32, 0, 0, 0);
            while (!devM.SetData(Data))
            {
              if (cnt++ > 10 || KRP.SkipTask)
                break;
            }
            KRP.Report.AddAction("IO - O6->I4");
            System.Threading.Thread.Sleep(1000);
            krok2 = 11;
            break;

          case 11:
            if (Data.Values[0] != 8 || Data.Values[1] != 32)
              break;

            KRP.Report.AddAction("I4 - ON");
            cnt = 0;
            // Output 7 is value 64. The polarity prompt comes after the write, and case 12 then
            // expects input 1.
            Data.SetInput(64, 0, 0, 0);
            while (!devM.SetData(Data))
            {
              if (cnt++ > 10 || KRP.SkipTask)
                break;
            }
            KRP.Report.AddAction("IO - O7->I1");
            System.Threading.Thread.Sleep(1000);
            AdvancedMessageBox.Show("Prohodte polaritu (+  -)  Prepinac poloha II", null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
            krok2 = 12;
            break;

          case 12:
            if (Data.Values[0] != 1 || Data.Values[1] != 64)
              break;

            KRP.Report.AddAction("I1 - ON");
            cnt = 0;
            Data.SetInput(128, 0, 0, 0);
            while (!devM.SetData(Data))
            {
              if (cnt++ > 10 || KRP.SkipTask)
                break;
            }
            KRP.Report.AddAction("IO - O8->I2");
            System.Threading.Thread.Sleep(1000);
            krok2 = 13;
            break;

          case 13:
            // Output 8 (value 128) must read back as 2. The outputs are then switched off and the
            // operator is asked to apply voltage to input 5.
            if (Data.Values[0] != 2 || Data.Values[1] != 128)
              break;

            KRP.Report.AddAction("I2 - ON");
            cnt = 0;
            // Outputs are cleared before the prompt, so case 14 can require Values[1] to be 0
            // while only input value 16 is set.
            Data.SetInput(0, 0, 0, 0);
            while (!devM.SetData(Data))
            {
              if (cnt++ > 10 || KRP.SkipTask)
                break;
            }
            KRP.Report.AddAction("I5 - Privedte 230V");
            AdvancedMessageBox.Show("I5 - Privedte 230V", null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
            System.Threading.Thread.Sleep(1000);
            krok2 = 14;
            break;

          case 14:
            // Input 5 is confirmed only when Values[0] is exactly 16 and no output is echoed.
            if (Data.Values[0] != 16 || Data.Values[1] != 0)
              break;

            //vypnout 
            cnt = 0;
            Data.SetInput(0, 0, 0, 0);
            while (!devM.SetData(Data))
            {
              if (cnt++ > 10 || KRP.SkipTask)
                break;
            }
            KRP.Report.AddAction("IO - OFF");


            // A last operator prompt comes before completion. Nothing in this method checks the
            // result of that manual step.
            AdvancedMessageBox.Show("Rucne otestujte zdroj AS 12V", null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
            pokracuj = true;
            break;
        }
      }
      #endregion
      
      #region IO pro 334
      // Variant 2 uses two parts in one call. The switch handles krok2 below 4, then the
      // shifting-bit block runs with whatever krok2 the switch left. For krok2 of 4 and above, the
      // shifting-bit block is the only part that acts.
      if (Klasa_IO == 2)
      {
        // The guard stops the switch, including its default case, from resetting krok2 once the
        // shifting-bit steps beyond 3 are under way.
        if (krok2 < 4)
        switch (krok2)
        {
          case 0:
          default:
            //vypnuti IO
            cnt = 0;
            Data.SetInput(0, 0, 0, 0);
            while (!devM.SetData(Data))
            {
              if (cnt++ > 10 || KRP.SkipTask)
                break;
            }
            KRP.Report.AddAction("IO - OFF");
            System.Threading.Thread.Sleep(1000);
            krok2 = 1;
            break;

          case 1:
            // kontrola
            if (Data.Values[0] != 0 || Data.Values[1] != 0)
              break;

            KRP.Report.AddAction("I - OFF");

            //zapnout I0->O0 
            cnt = 0;
            Data.SetInput(1, 0, 0, 0);
            while (!devM.SetData(Data))
            {
              if (cnt++ > 10 || KRP.SkipTask)
                break;
            }
            KRP.Report.AddAction("IO - O1");
            System.Threading.Thread.Sleep(1000);
            krok2 = 2;
            break;
          case 2:
            if (Data.Values[0] != 1 || Data.Values[1] != 1)
              break;

            KRP.Report.AddAction("I1 - ON");
            cnt = 0;
            Data.SetInput(2, 0, 0, 0);
            while (!devM.SetData(Data))
            {
              if (cnt++ > 10 || KRP.SkipTask)
                break;
            }
            KRP.Report.AddAction("IO - O2");
            System.Threading.Thread.Sleep(1000);
            krok2 = 3;
            break;
          case 3:
            if (Data.Values[0] != 2 || Data.Values[1] != 2)
              break;

            KRP.Report.AddAction("I2 - ON");
            //vypnout 
            cnt = 0;
            Data.SetInput(0, 0, 0, 0);
            while (!devM.SetData(Data))
            {
              if (cnt++ > 10 || KRP.SkipTask)
                break;
            }
            KRP.Report.AddAction("IO - OFF");
            pokracuj = true;
            break;

        }

        // Step 0 of the shifting-bit block waits for both values to be zero, then writes output 1.
        // This form of the retry loop also allows at most 12 SetData attempts.
        if (krok2 == 0)
        { 
          if (Data.Values[0] == 0 && Data.Values[1] == 0)
          {
            krok2++;
            cnt = 0;
            Data.SetInput(1, 0, 0, 0);
            while (!devM.SetData(Data) && cnt++ <= 10 && !KRP.SkipTask)
            { }
            KRP.Report.AddAction("IO - O1");
          }
        }
        else
        {
          // Expected readback for step n: Values[1] must be 1 << (n-1), and Values[0] must be 2 <<
          // (n-1), which for n of 5 and above wraps back to 2 << (n-5). Example: n = 3 expects
          // Values[0] 8 and Values[1] 4; n = 6 expects 4 and 32.
          int exp1 = 1 << (krok2 - 1);
          int exp2 = 2 << (krok2 - 1);
          if (krok2 >= 5)
            exp2 = 2 << (krok2 - 5);

          if (Data.Values[0] == exp2 && Data.Values[1] == exp1)
          {
            krok2++;
            cnt = 0;
            // krok2 is advanced first, so step n always writes bit n-1. When krok2 becomes 9 the
            // value written is 256, and it is logged as RI11 instead of an output number.
            Data.SetInput((float)(1 << (krok2 - 1)), 0, 0, 0);
            while (!devM.SetData(Data) && cnt++ <= 10 && !KRP.SkipTask)
            { }
            if (krok2 != 9)
              KRP.Report.AddAction("IO - O" + krok2.ToString());
            else
              KRP.Report.AddAction("IO - RI11");
          }
          // At step 9, variant 2 switches the outputs off and finishes in the same call, with no
          // readback check for value 256.
          if (krok2 == 9)
          {
            cnt = 0;
            Data.SetInput(0, 0, 0, 0);
            while (!devM.SetData(Data) && cnt++ <= 10 && !KRP.SkipTask)
            { }
            pokracuj = true;
          }
        }

      }

      // Variant 1 runs its whole sequence in one call and never reads Data.Values. It switches
      // off, steps through Klasa_IO_CNT patterns with two seconds each, switches off again and
      // finishes. The call therefore sleeps for 1 + 2 × count seconds, plus write time.
      if (Klasa_IO == 1)
      {
             
          cnt = 0;
          Data.SetInput(0, 0, 0, 0);
          while (!devM.SetData(Data) && cnt++ <= 10 && !KRP.SkipTask)
          { }
          KRP.Report.AddAction("IO - OFF");
          System.Threading.Thread.Sleep(1000);
        
        int ior = Klasa_IO_IOR;
        int iol = Klasa_IO_IOL;
        int cnt1 = Klasa_IO_CNT;
        int i;

        for (i = 0; i < cnt1; ++i)
        {
          cnt = 0;
          // Both SetInput arguments shift together. With IOR 1, IOL 2 and a count of 3, the pairs
          // written are (1,2), (2,4) and (4,8).
          Data.SetInput(ior, iol, 0, 0);
          while (!devM.SetData(Data) && cnt++ <= 10 && !KRP.SkipTask)
          { }
          KRP.Report.AddAction("IO - O" + (i + 1).ToString());
          ior <<= 1;
          iol <<= 1;
          System.Threading.Thread.Sleep(2000);
        }

        cnt = 0;
        Data.SetInput(0, 0, 0, 0);
        while (!devM.SetData(Data) && cnt++ <= 10 && !KRP.SkipTask)
        { }
        KRP.Report.AddAction("IO - OFF");
        pokracuj = true;
      }

      // Variant 0 uses the same shifting-bit steps as variant 2 but has no preliminary switch or
      // OFF write, and it finishes differently. After value 256 it writes zero, then on later
      // calls waits for Values[0] of 1 with Values[1] of 0.
      if (Klasa_IO == 0)
      {
        if (krok2 == 0)
        {
          if (Data.Values[0] == 0 && Data.Values[1] == 0)
          {
            krok2++;
            cnt = 0;
            Data.SetInput(1, 0, 0, 0);
            while (!devM.SetData(Data) && cnt++ <= 10 && !KRP.SkipTask)
            { }
            KRP.Report.AddAction("IO - O1");
          }
        }
        else
        {
          // krok2 stays at 9 once reached, so later calls skip the shifting checks and go straight
          // to the final readback test.
          if (krok2 < 9)
          {
            int exp1 = 1 << (krok2 - 1);
            int exp2 = 2 << (krok2 - 1);
            if (krok2 >= 5)
              exp2 = 2 << (krok2 - 5);

            if (Data.Values[0] == exp2 && Data.Values[1] == exp1)
            {
              krok2++;
              cnt = 0;
              Data.SetInput((float)(1 << (krok2 - 1)), 0, 0, 0);
              while (!devM.SetData(Data) && cnt++ <= 10 && !KRP.SkipTask)
              { }
              if (krok2 != 9)
                KRP.Report.AddAction("IO - O" + krok2.ToString());
              else
                KRP.Report.AddAction("IO - RI11");
            }
            // The 256 pattern is replaced by zero in the same call that wrote it, so no readback
            // of 256 itself is required.
            if (krok2 == 9)
            {
              cnt = 0;
              Data.SetInput(0, 0, 0, 0);
              while (!devM.SetData(Data) && cnt++ <= 10 && !KRP.SkipTask)
              { }
            }
          }
          else if (Data.Values[0] == 0x01 && Data.Values[1] == 0)
            pokracuj = true;
        }

      }

      // Variant 7 checks an input that reads on while its output is off. With all outputs off,
      // Values[0] must be 2; after output 1 is set, it must become 1. After the switch prompt, the
      // same pair of checks is repeated for the other input using output 2.
      if (Klasa_IO == 7)
      {
        switch (krok2)
        {

          // The prompt is shown on every entry to this case, including any unknown krok2 routed
          // here by the default label.
          case 0:
          default:
            //vypnuti IO
            AdvancedMessageBox.Show("Prepinac poloha I", null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);            
            cnt = 0;
            Data.SetInput(0, 0, 0, 0);
            while (!devM.SetData(Data))
            {
              if (cnt++ > 10 || KRP.SkipTask)
                break;
            }
            KRP.Report.AddAction("IO - O1=0, I2=1");
            System.Threading.Thread.Sleep(1000);
            krok2 = 1;
            break;

          case 1:
            if (Data.Values[0] != 2 || Data.Values[1] != 0)
              break;

            KRP.Report.AddAction("I2 - ON");
            //zapnout I0->O0 
            cnt = 0;
            Data.SetInput(1, 0, 0, 0);
            while (!devM.SetData(Data))
            {
              if (cnt++ > 10 || KRP.SkipTask)
                break;
            }
            KRP.Report.AddAction("IO - O1=1, I2=0");
            System.Threading.Thread.Sleep(1000);
            krok2 = 2;
            break;
          case 2:
            if (Data.Values[0] != 1 || Data.Values[1] != 1)
              break;

            KRP.Report.AddAction("I2 - OFF");
            
            cnt = 0;
            Data.SetInput(0, 0, 0, 0);
            while (!devM.SetData(Data))
            {
              if (cnt++ > 10 || KRP.SkipTask)
                break;
            }
            System.Threading.Thread.Sleep(1000);
            AdvancedMessageBox.Show("Prepinac poloha II", null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
            KRP.Report.AddAction("IO - O2=0, I1=1");
            System.Threading.Thread.Sleep(1000);
            krok2 = 3;
            break;
          case 3:
            // After the switch prompt the expected pattern is reversed: input 1 reads on while the
            // outputs are off.
            if (Data.Values[0] != 1 || Data.Values[1] != 0)
              break;
            
            KRP.Report.AddAction("I1 - ON");
            cnt = 0;
            Data.SetInput(2, 0, 0, 0);
            while (!devM.SetData(Data))
            {
              if (cnt++ > 10 || KRP.SkipTask)
                break;
            }
            KRP.Report.AddAction("IO - O2=1, I1=0");
            System.Threading.Thread.Sleep(1000);
            krok2 = 4;
            break;
          case 4:
            if (Data.Values[0] != 2 || Data.Values[1] != 2)
              break;

            KRP.Report.AddAction("I1 - OFF");            
            cnt = 0;
            Data.SetInput(0, 0, 0, 0);
            while (!devM.SetData(Data))
            {
              if (cnt++ > 10 || KRP.SkipTask)
                break;
            }
            KRP.Report.AddAction("IO - OFF");
            pokracuj = true;
            break;
        }
      }

      // Variant 8 runs the output 1 and output 2 checks twice, once for each switch position. Each
      // output is expected to be echoed on the matching input bit, first (1,1) and then (2,2).
      if (Klasa_IO == 8)
      {
        switch (krok2)
        {
          case 0:
          default:
            //vypnuti IO
            AdvancedMessageBox.Show("Prepinac poloha I", null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
            cnt = 0;
            Data.SetInput(0, 0, 0, 0);
            while (!devM.SetData(Data))
            {
              if (cnt++ > 10 || KRP.SkipTask)
                break;
            }
            KRP.Report.AddAction("IO - O=0, I=0");
            System.Threading.Thread.Sleep(1000);
            krok2 = 1;
            break;

          case 1:
            if (Data.Values[0] != 0 || Data.Values[1] != 0)
              break;

           
            //zapnout I0->O0 
            cnt = 0;
            // Unlike the other writes in this variant, this one has no pause before the step ends.
            Data.SetInput(1, 0, 0, 0);
            while (!devM.SetData(Data))
            {
              if (cnt++ > 10 || KRP.SkipTask)
                break;
            }
            KRP.Report.AddAction("IO - O1=1, I1=1");
            krok2 = 2;
            break;
          case 2:
            if (Data.Values[0] != 1 || Data.Values[1] != 1)
              break;
            
            cnt = 0;
            Data.SetInput(2, 0, 0, 0);
            while (!devM.SetData(Data))
            {
              if (cnt++ > 10 || KRP.SkipTask)
                break;
            }
            KRP.Report.AddAction("IO - O2=1, I2=1");
            System.Threading.Thread.Sleep(1000);
            krok2 = 3;
            break;
          case 3:
            if (Data.Values[0] != 2 || Data.Values[1] != 2)
              break;

            cnt = 0;
            Data.SetInput(0, 0, 0, 0);
            while (!devM.SetData(Data))
            {
              if (cnt++ > 10 || KRP.SkipTask)
                break;
            }
            System.Threading.Thread.Sleep(1000);
            AdvancedMessageBox.Show("Prepinac poloha II", null, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
            // Case 3 writes twice. It clears the outputs and waits for the prompt, then sets
            // output 1 so case 4 can check it in the second switch position.
            KRP.Report.AddAction("IO - O2=1, I1=1");            
            cnt = 0;
            Data.SetInput(1, 0, 0, 0);
            while (!devM.SetData(Data))
            {
              if (cnt++ > 10 || KRP.SkipTask)
                break;
            }
            System.Threading.Thread.Sleep(1000);
            krok2 = 4;
            break;
          case 4:
            if (Data.Values[0] != 1 || Data.Values[1] != 1)
              break;

            cnt = 0;
            Data.SetInput(2, 0, 0, 0);
            while (!devM.SetData(Data))
            {
              if (cnt++ > 10 || KRP.SkipTask)
                break;
            }
            KRP.Report.AddAction("IO - O2=1, I2=1");
            System.Threading.Thread.Sleep(1000);
            krok2 = 5;
            break;

          case 5:
            if (Data.Values[0] != 2 || Data.Values[1] != 2)
              break;

            //vypnout 
            cnt = 0;
            Data.SetInput(0, 0, 0, 0);
            while (!devM.SetData(Data))
            {
              if (cnt++ > 10 || KRP.SkipTask)
                break;
            }
            KRP.Report.AddAction("IO - OFF");
            // Completion is flagged right after the OFF write, as in the other stepped variants.
            pokracuj = true;
            break;
        }
      }


      #endregion

    }

    #endregion
  }
}
