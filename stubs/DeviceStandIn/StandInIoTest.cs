// Stand-in for one analyser's I/O test (calibration step 51): its digital outputs as the test frames set them and its digital inputs as the test bench wires them back.
using System;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;

namespace DeviceStandIn
{
    /// <summary>
    /// The I/O test of the factory calibration form (ENVIS.Daq TesterCalibrationForm: Test_51_IO, the parallel page's IO job,
    /// the OUT / LED buttons): set_calibration_step (0x59, PIN first) with a SimonI2KalibrationPhase of step 51 switches
    /// the outputs (Input[0], bit n-1 = On) and the LEDs (Input[1]); get_calibration_step (0x58) answers the step with
    /// the inputs in Values[0] (bit n-1 = In) and the outputs in Values[1].
    /// The inputs are those the bench's wiring drives from the outputs (IoBench). An input that came on is held until one
    /// reading has reported it, so a pulse between two readings (RI11) is seen.
    /// </summary>
    public partial class StandIn
    {
        /// <summary>
        /// The bench the device sits on, by the Test_51_IO branch (Klasa_IO) it serves: 0 (default, as Klasa_IO) O1..O4 and
        /// O5..O8 to I2..I5, O9 (RI11) to I1; 4 (or 2, 8) O1 to I1, O2 to I2, as the parallel page's IO job has them.
        /// Option -io=&lt;Klasa_IO&gt; on the command line.
        /// </summary>
        public int IoBench = IoBenchOption();

        /// <summary>
        /// Per output (bit n-1 of Input[0]) the inputs it drives (bit mask), by bench.
        /// </summary>
        static readonly int[] IoWiringStandard = { 1, 2 };
        static readonly int[] IoWiring0 = { 2, 4, 8, 16, 2, 4, 8, 16, 1 };

        SimonI2KalibrationPhase ioStep = new SimonI2KalibrationPhase();
        int ioOutputs;
        int ioHeld;

        static int IoBenchOption()
        {
            foreach (string a in Environment.GetCommandLineArgs())
                if (a.StartsWith("-io="))
                    return int.Parse(a.Substring(4));
            return 0;
        }

        int IoInputs(int outputs)
        {
            int[] w = IoBench == 0 ? IoWiring0 : IoWiringStandard;
            int inputs = 0;
            for (int n = 0; n < w.Length; n++)
                if ((outputs & (1 << n)) != 0)
                    inputs |= w[n];
            return inputs;
        }

        /// <summary>
        /// 0x59: PIN, four reserved bytes, the step (SimonI2KalibrationPhase, 53 bytes); step 51 sets outputs and LEDs.
        /// </summary>
        MessageQuadetorLong IoStepWrite(MessageQuadetorLong request)
        {
            byte addr = request.deviceAddress;
            if (request.messageLength < 8 + 53)
                return Error(addr, request.messageType);
            SimonI2KalibrationPhase s = new SimonI2KalibrationPhase(request.read_ByteArray(12, 12 + 53));
            if (s.Krok != 51)
                return Error(addr, request.messageType);
            int outputs = (int)s.Input[0];
            ioHeld |= IoInputs(outputs) & ~IoInputs(ioOutputs);
            ioOutputs = outputs;
            ioStep.Krok = s.Krok;
            ioStep.SetInput(s.Input[0], s.Input[1], s.Input[2], s.Input[3]);
            Console.WriteLine("DeviceStandIn: IO outputs " + ioOutputs + ", LEDs " + (int)s.Input[1] + ", inputs " + IoInputs(ioOutputs));
            return MessageQuadetorLong.createQuadetorLongMessage(addr, request.messageType, new ByteArray(1));
        }

        /// <summary>
        /// 0x58: the step with the inputs (Values[0]) and the outputs (Values[1]).
        /// </summary>
        MessageQuadetorLong IoStepRead(MessageQuadetorLong request)
        {
            ioStep.Values[0] = IoInputs(ioOutputs) | ioHeld;
            ioStep.Values[1] = ioOutputs;
            ioHeld = 0;
            return MessageQuadetorLong.createQuadetorLongMessage(request.deviceAddress, request.messageType, ioStep.toByteArray());
        }
    }
}
