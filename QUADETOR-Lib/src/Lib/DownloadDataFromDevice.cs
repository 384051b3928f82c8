/*
 * Reads register data for every property of a TypeBuildDesc from a device and writes the decoded
 * values into a new instance of the built type. GetData builds the type if needed, creates the
 * instance with the session, and sets each property's register count from its conversion. It then
 * walks the properties in groups found by BlockOfContinuousData. Each group of contiguous
 * addresses that share a function code gets one GetModbusData request, and the reply is decoded in
 * property order. When a request returns null the group's fields get placeholder values instead,
 * and the record is returned without being saved here.
 */
using System;
using DevExpress.Xpo;
using System.Reflection;
using System.Reflection.Emit;
using QUADETOR.Structures;

namespace QUADETOR.Lib
{
    public class DownloadDataFromDevice
    {
        public DownloadDataFromDevice()
        { }

        public static Object GetData(DeviceManager devM, TypeBuildDesc MUDS, Session ses)
        {
            // The type is built with NP = false only when MUDS.t is still null; MUDS.obj is
            // replaced by a fresh instance on each call.
            if (MUDS.t == null)
                MUDS.t = MUDS.Get(false);
            // The built type needs a constructor taking the session, since it is invoked with
            // exactly that one argument.
            MUDS.obj = Activator.CreateInstance(MUDS.t, new object[] { ses });
            // Fields are looked up on MUDS.t, the type of the instance created above.
            Type objType = MUDS.t;
            Object record = MUDS.obj;
            FieldInfo fieldInfo;

            Int32 L = 0;
            Int32 length = 0;
            var propCount = MUDS.Props.Count;
            for (Int32 i = 0; i < propCount; i++)
            {
                // Readed is cleared first so afterwards it marks only properties decoded in this
                // call.
                MUDS.Props[i].Readed = false;
                // Register counts per conversion, with 16-bit Modbus registers: doubles, 64-bit
                // values and u64_tms take 4; 32-bit values, floats and u32_ts take 2; everything
                // else takes 1.
                if (MUDS.Props[i].convert == PropBuildDesc.EConversionType.double_be
                    || MUDS.Props[i].convert == PropBuildDesc.EConversionType.double_nbe
                    || MUDS.Props[i].convert == PropBuildDesc.EConversionType.u64_be
                    || MUDS.Props[i].convert == PropBuildDesc.EConversionType.u64_nbe
                    || MUDS.Props[i].convert == PropBuildDesc.EConversionType.u64_tms)
                    MUDS.Props[i].RegCnt = 4;
                else if (MUDS.Props[i].convert == PropBuildDesc.EConversionType.u32_be
                    || MUDS.Props[i].convert == PropBuildDesc.EConversionType.float_be
                    || MUDS.Props[i].convert == PropBuildDesc.EConversionType.u32_nbe
                    || MUDS.Props[i].convert == PropBuildDesc.EConversionType.float_nbe
                    || MUDS.Props[i].convert == PropBuildDesc.EConversionType.u32_ts)
                    MUDS.Props[i].RegCnt = 2;
                else
                    MUDS.Props[i].RegCnt = 1;
            }
            Int32 RegAdress = 0;
            Int32 RegFnk = 0;
            double val = 0;
            Int32 val16 = 0;
            Int32 propRrgCnt = 0;
            Int32 propCnt = 0;
            ByteArray modbusData = null;
            for (Int32 i = 0; i < propCount; i++)
            {
                // Sizes the group starting at i: e.g. a u16 at 100, a float at 101 and a u16 at
                // 103 with one function code give propRrgCnt 4 and propCnt 3.
                BlockOfContinuousData(MUDS, i, ref propRrgCnt, ref propCnt);
                RegAdress = (Int32)MUDS.Props[i].Adress;
                RegFnk = (Int32)MUDS.Props[i].Fnc;
                L = propRrgCnt;

                try
                {
                    // One request covers the whole group, starting at its first property's address
                    // and function code.
                    modbusData = devM.devOp.GetModbusData(devM.deviceUrl, RegFnk, RegAdress, L);
                    // On a null reply, u16 fields get Int32.MaxValue; 32-bit, float, 64-bit and
                    // double fields get Single.NaN, each converted to the property's Type;
                    // timestamp fields get DateTime.MinValue. Other conversions are left as they
                    // are.
                    if (modbusData == null)
                    {
                        for (Int32 k = 0; k < propCnt; k++)
                        {
                            fieldInfo = objType.GetField(MUDS.Props[i + k].PropName);
                            if (MUDS.Props[i + k].convert == PropBuildDesc.EConversionType.u16_be
                                || MUDS.Props[i + k].convert == PropBuildDesc.EConversionType.u16_nbe)
                            {
                                fieldInfo.SetValue(record, Convert.ChangeType(Int32.MaxValue, MUDS.Props[i + k].Type));
                                length++;
                                continue;
                            }
                            if (MUDS.Props[i + k].convert == PropBuildDesc.EConversionType.u32_be
                                || MUDS.Props[i + k].convert == PropBuildDesc.EConversionType.float_be
                                || MUDS.Props[i + k].convert == PropBuildDesc.EConversionType.u32_nbe
                                || MUDS.Props[i + k].convert == PropBuildDesc.EConversionType.float_nbe)
                            {
                                fieldInfo.SetValue(record, Convert.ChangeType(Single.NaN, MUDS.Props[i + k].Type));
                                length += 2;
                                continue;
                            }
                            if (MUDS.Props[i + k].convert == PropBuildDesc.EConversionType.double_be
                                || MUDS.Props[i + k].convert == PropBuildDesc.EConversionType.double_nbe
                                || MUDS.Props[i + k].convert == PropBuildDesc.EConversionType.u64_be
                                || MUDS.Props[i + k].convert == PropBuildDesc.EConversionType.u64_nbe)
                            {
                                fieldInfo.SetValue(record, Convert.ChangeType(Single.NaN, MUDS.Props[i + k].Type));
                                length += 4;
                                continue;
                            }
                            if (MUDS.Props[i + k].convert == PropBuildDesc.EConversionType.u32_ts
                                || MUDS.Props[i + k].convert == PropBuildDesc.EConversionType.u64_tms)
                            {
                                fieldInfo.SetValue(record, DateTime.MinValue);
                                length += 4;
                                continue;
                            }
                        }
                        // This continue skips the advance past the group, so the next pass starts
                        // a new group at the following property.
                        continue;
                    }
                    length = 0;
                    // The reads take no offset, so the order of properties decides which bytes of
                    // the reply each one decodes; the _be conversions use the _BE readers.
                    for (Int32 k = 0; k < propCnt; k++)
                    {
                        fieldInfo = objType.GetField(MUDS.Props[i + k].PropName);
                        if (MUDS.Props[i + k].convert == PropBuildDesc.EConversionType.u16_be)
                        {
                            val16 = modbusData.read_u16_BE();
                            fieldInfo.SetValue(record, Convert.ChangeType(val16, MUDS.Props[i + k].Type));
                            length++;
                        }
                        else if (MUDS.Props[i + k].convert == PropBuildDesc.EConversionType.u16_nbe)
                        {
                            val16 = modbusData.read_u16();
                            fieldInfo.SetValue(record, Convert.ChangeType(val16, MUDS.Props[i + k].Type));
                            length++;
                        }
                        else if (MUDS.Props[i + k].convert == PropBuildDesc.EConversionType.u32_be)
                        {
                            // 32 and 64-bit integers and doubles all pass through a double
                            // before conversion to the field type.
                            val = (Double)modbusData.read_u32_BE();
                            fieldInfo.SetValue(record, Convert.ChangeType(val, MUDS.Props[i + k].Type));
                            length += 2;
                        }
                        else if (MUDS.Props[i + k].convert == PropBuildDesc.EConversionType.u32_nbe)
                        {
                            val = (Double)modbusData.read_u32();
                            fieldInfo.SetValue(record, Convert.ChangeType(val, MUDS.Props[i + k].Type));
                            length += 2;
                        }
                        else if (MUDS.Props[i + k].convert == PropBuildDesc.EConversionType.float_be)
                        {
                            // Float readings are narrowed to Single and then widened into the
                            // double val before conversion.
                            val = (Single)modbusData.read_float_BE();
                            fieldInfo.SetValue(record, Convert.ChangeType(val, MUDS.Props[i + k].Type));
                            length += 2;
                        }
                        else if (MUDS.Props[i + k].convert == PropBuildDesc.EConversionType.float_nbe)
                        {
                            val = (Single)modbusData.read_float();
                            fieldInfo.SetValue(record, Convert.ChangeType(val, MUDS.Props[i + k].Type));
                            length += 2;
                        }
                        else if (MUDS.Props[i + k].convert == PropBuildDesc.EConversionType.double_be)
                        {
                            val = (Double)modbusData.read_double_BE();
                            fieldInfo.SetValue(record, Convert.ChangeType(val, MUDS.Props[i + k].Type));
                            length += 4;
                        }
                        else if (MUDS.Props[i + k].convert == PropBuildDesc.EConversionType.double_nbe)
                        {
                            val = (Double)modbusData.read_double();
                            fieldInfo.SetValue(record, Convert.ChangeType(val, MUDS.Props[i + k].Type));
                            length += 4;
                        }
                        else if (MUDS.Props[i + k].convert == PropBuildDesc.EConversionType.u64_be)
                        {
                            val = (Double)modbusData.read_u64_BE();
                            fieldInfo.SetValue(record, Convert.ChangeType(val, MUDS.Props[i + k].Type));
                            length += 4;
                        }
                        else if (MUDS.Props[i + k].convert == PropBuildDesc.EConversionType.u64_nbe)
                        {
                            val = (Double)modbusData.read_u64();
                            fieldInfo.SetValue(record, Convert.ChangeType(val, MUDS.Props[i + k].Type));
                            length += 4;
                        }
                        else if (MUDS.Props[i + k].convert == PropBuildDesc.EConversionType.u32_ts)
                        {
                            // A Single field receives the time of day as the number hhmmss, e.g.
                            // 13:45:07 → 134507; an all-ones raw value gives NaN and 0 gives 0.
                            // Other field types receive the DateTime itself.
                            if (fieldInfo.FieldType.FullName == "System.Single")
                            {
                                UInt32 rawSeconds = modbusData.read_u32_BE();
                                Single hhmmss = 0;
                                if (rawSeconds == UInt32.MaxValue) { hhmmss = Single.NaN; }
                                else if (rawSeconds == 0) { hhmmss = 0; }
                                else
                                {
                                    // The raw value counts seconds, so it is scaled by 1000 to the
                                    // milliseconds milisecondsToTime takes.
                                    DateTime dateTime = QUADETOR.Types.QUADETORTime.milisecondsToTime((UInt64)rawSeconds * 1000);
                                    hhmmss = (dateTime.Hour * 10000 + dateTime.Minute * 100 + dateTime.Second);
                                }
                                fieldInfo.SetValue(record, hhmmss);
                            }
                            else
                                fieldInfo.SetValue(record, QUADETOR.Types.QUADETORTime.milisecondsToTime((UInt64)modbusData.read_u32_BE() * 1000));
                            length += 4;
                        }
                        else if (MUDS.Props[i + k].convert == PropBuildDesc.EConversionType.u64_tms)
                        {
                            if (fieldInfo.FieldType.FullName == "System.Single")
                            {
                                // Same mapping as u32_ts, but the raw 64-bit value is already in
                                // milliseconds.
                                UInt64 rawMs = modbusData.read_u64_BE();
                                Single hhmmss = 0;
                                if (rawMs == UInt64.MaxValue) { hhmmss = Single.NaN; }
                                else if (rawMs == 0) { hhmmss = 0; }
                                else
                                {
                                    DateTime dateTime = QUADETOR.Types.QUADETORTime.milisecondsToTime(rawMs);
                                    hhmmss = (dateTime.Hour * 10000 + dateTime.Minute * 100 + dateTime.Second);
                                }
                                fieldInfo.SetValue(record, hhmmss);
                            }
                            else
                                fieldInfo.SetValue(record, QUADETOR.Types.QUADETORTime.milisecondsToTime(modbusData.read_u64_BE()));
                            length += 4;
                        }
                        // Set only after the property was decoded, so a throw part-way through a
                        // group leaves the later properties unmarked.
                        MUDS.Props[i + k].Readed = true;
                    }
                    // Advances past the group; with the loop's i++ the next pass begins at its
                    // first unread property, e.g. i 0 and propCnt 3 → i 2 → 3.
                    i = i + propCnt - 1;
                }
                catch (Exception e)
                {
                    // Any failure in the request or in decoding is swallowed; fields already set
                    // keep their values and the loop continues at the next index.
                    e.ToString();
                }
            }
            return record;
        }

        /// <summary>
        /// Starting at index, adds up register counts (4, 2 or 1 as in GetData). The group extends
        /// while the next property's address equals the start address plus the registers so far and
        /// its function code is the same. propsCnt starts at 1 because the starting property
        /// belongs to the group.
        /// </summary>
        public static void BlockOfContinuousData(TypeBuildDesc MUDS, Int32 index, ref Int32 regCnt, ref Int32 propsCnt)
        {
            regCnt = 0;
            propsCnt = 1;
            Int32 propRegCnt = 0;
            Int32 length = 0;
            UInt32 RegAdress = MUDS.Props[index].Adress;
            Int32 B = MUDS.Props.Count;

            for (Int32 i = index; i < B; i++)
            {
                if (MUDS.Props[i].convert == PropBuildDesc.EConversionType.double_be
                    || MUDS.Props[i].convert == PropBuildDesc.EConversionType.double_nbe
                    || MUDS.Props[i].convert == PropBuildDesc.EConversionType.u64_be
                    || MUDS.Props[i].convert == PropBuildDesc.EConversionType.u64_nbe
                    || MUDS.Props[i].convert == PropBuildDesc.EConversionType.u64_tms)
                {
                    propRegCnt = 4;
                }
                else if (MUDS.Props[i].convert == PropBuildDesc.EConversionType.u32_be
                    || MUDS.Props[i].convert == PropBuildDesc.EConversionType.float_be
                    || MUDS.Props[i].convert == PropBuildDesc.EConversionType.u32_nbe
                    || MUDS.Props[i].convert == PropBuildDesc.EConversionType.float_nbe
                    || MUDS.Props[i].convert == PropBuildDesc.EConversionType.u32_ts)
                {
                    propRegCnt = 2;
                }
                else
                {
                    propRegCnt = 1;
                }
                length += propRegCnt;
                regCnt += propRegCnt;
                // i == B - 1 is tested first, so Props[i + 1] is never read past the end of the
                // list.
                if (i == B - 1
                    || (RegAdress + length) != MUDS.Props[i + 1].Adress
                    || MUDS.Props[i].Fnc != MUDS.Props[i + 1].Fnc)
                    break;
                propsCnt += 1;
            }
        }
    }
}
