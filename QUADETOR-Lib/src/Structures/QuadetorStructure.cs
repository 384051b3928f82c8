/*
 * These are the base classes for device structures that convert to and from a ByteArray and are
 * saved or loaded as XML through XPO lite objects. Loading picks a custom deserializer for
 * UniversalConstants and XmlSerializer for every other type, and returns null on failure. Saving
 * throws on failure and can first turn the object into another type with ConvertXPLite.
 * ConvertXPLite copies same-named public properties and fields by reflection, recursing into
 * arrays and into values of a different type. CMstructure adds command bytes and Universal hooks
 * that do nothing by default, and two further bases take the ByteArray together with an extra
 * config argument.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;
using QUADETOR.Types;
using QUADETOR.COMM;
using DevExpress.Xpo;
using QUADETOR.Extensions;
using System.IO;
using QUADETOR.Devices;
using log4net;

namespace QUADETOR.Structures
{
    [NonPersistent]
    [Serializable()]
    public abstract class QuadetorStructure : XPLiteObject, IDisposable  //驅動器設定檔的內容，產生對應的structure類別
    {
        /// <summary>
        /// A mutable static shared by every structure type, so changing it affects all instances in
        /// the process.
        /// </summary>
        public static byte ReadErrorCountMax = 10;  //讀取Compact MIU
        /// <summary>
        /// One logger for the class, used by the static helpers below.
        /// </summary>
        protected static readonly ILog log = LogManager.GetLogger(typeof(QuadetorStructure));
        #region 把自己的man structure類別，更新到實體裝置上
        /// <summary>
        /// 把自己的man structure類別，更新到實體裝置上
        /// </summary>
        public abstract ByteArray toByteArray();
        /// <summary>
        /// 把自己的man structure類別，更新到實體裝置上
        /// </summary>
        public abstract void fromByteArray(ByteArray structure);
        #endregion

        #region XPLiteObject
        public QuadetorStructure(Session session) : base(session) { }
        public QuadetorStructure(Session session, DevExpress.Xpo.Metadata.XPClassInfo cInfo) : base(session, cInfo) { }
        public QuadetorStructure() { }
        #endregion
        /// <summary>
        /// 把自己的man structure類別，延伸功能
        /// </summary>
        public virtual ByteArray toByteArray(bool extended)
        {
            // By default the extended flag is ignored and the plain conversion is returned;
            // subclasses override this to act on it.
            return toByteArray();
        }
        /// <summary>
        /// Failures are logged and swallowed, so callers must check for a null result, unlike the
        /// save methods, which throw.
        /// </summary>
        public static QuadetorStructure loadStructureFromStream(Stream stream, Type structureType)
        {
            try
            {
                // This is an exact type match, so a subclass of UniversalConstants goes to the
                // XmlSerializer branch.
                if (structureType == typeof(UniversalConstants))  //4ch, 6ch
                {
                    return UniversalConstants.Deserialize(stream);
                }
                else
                {
                    var serializer = new XmlSerializer(structureType);
                    // A result that is not a QuadetorStructure comes back as null and is not an
                    // error.
                    return serializer.Deserialize(stream) as QuadetorStructure;
                }
            }
            catch (Exception ex)
            {
                log.Info("Unexpected problem when deserializing structure");
                log.Fatal(ex);
            }
            return null;
        }

        public static void saveStructureToStream(Stream stream, QuadetorStructure serializableStructure)
        {
            try
            {
                // The serializer is built for the runtime type, so the XML root matches the
                // concrete subclass rather than QuadetorStructure.
                var serializer = new XmlSerializer(serializableStructure.GetType());
                serializer.Serialize(stream, serializableStructure);
            }
            catch(Exception ex)
            {
                throw new Exception("Structure of type "+serializableStructure.GetType()+" not supported",ex);
            }
        }
        /// <summary>
        /// 轉換serializableStructure的型態，再儲存
        /// </summary>
        public static void saveStructureToStream(Stream stream, QuadetorStructure serializableStructure, Type OutputType)
        {
            try
            {
                if (OutputType != serializableStructure.GetType())  //不同型態，需先轉換
                {
                    // The converted copy replaces only the local reference, so the caller's object
                    // is not changed by serialization.
                    serializableStructure = ConvertXPLite(serializableStructure, OutputType) as QuadetorStructure;
                }
                    
                // Serializing as OutputType needs the converted object to be that type; without
                // the conversion above, XmlSerializer rejects a mismatched instance.
                var serializer = new XmlSerializer(OutputType);
                serializer.Serialize(stream, serializableStructure);
            }
            catch(Exception ex)
            {
                throw new Exception("Structure of type "+ serializableStructure.GetType() +" not supported",ex);
            }
        }

        /// <summary>
        /// Builds a returnType instance and copies values by member name, so source and target only
        /// need matching public member names, not a shared base type.
        /// </summary>
        public static object ConvertXPLite(object obj, Type returnType)
        {
            if (obj == null) return null;
            // 建構子的參數
            object[]       returnConstructorParams = null;
            object         returnObject;
            Type           origType = obj.GetType();
            ConstructorInfo returnConstructor = null;
            // Both sides must be arrays; for example, a 3-element source gives a new returnType
            // array of length 3, and each element is converted to the element type in turn.
            if (origType.IsArray && returnType.IsArray)
            {
                returnConstructor = returnType.GetConstructor(new Type[] { typeof(Int32) });
                int n = (obj as Array).Length;
                returnConstructorParams = new object[] { n };
                returnObject = returnConstructor.Invoke(returnConstructorParams);
                for (int i = 0; i < n; i++)
                {
                    object tmp = (obj as Array).GetValue(i);
                    tmp = ConvertXPLite(tmp, returnType.GetElementType());
                    (returnObject as Array).SetValue(tmp, i );
                }
                return returnObject;
            }

            if (returnConstructor == null)
                returnConstructor = returnType.GetConstructor(new Type[] { typeof(Session) });
        
            if (returnConstructor == null)
            {
                // The parameterless constructor is tried for XPObject sources and for plain
                // (non-XPO) objects, such as a nested item of a structure; for an XPLiteObject
                // source with no Session constructor, returnConstructor stays null and the Invoke
                // below throws.
                if (obj is XPObject || !(obj is XPLiteObject))
                {
                    returnConstructor = returnType.GetConstructor(new Type[] { });
                }
            }
            else
            {
                // The new object joins the source's XPO Session, so both belong to the same unit
                // of work.
                returnConstructorParams = new object[] { (obj as XPLiteObject).Session };
            }
            returnObject = returnConstructor.Invoke(returnConstructorParams);

            // 複製屬性
            foreach (PropertyInfo pInfo in obj.GetType().GetProperties())
            {
                PropertyInfo pReturnInfo = returnType.GetProperty(pInfo.Name);
                // Source properties with no writable same-named target property are skipped
                // silently.
                if (pReturnInfo != null && pReturnInfo.CanWrite)
                {
                    object val = pInfo.GetValue(obj, null);
                    // Values whose runtime type differs from the target's declared type are
                    // converted recursively, including a derived instance held by a base-typed
                    // property; values of the same type are assigned by reference, so the copy is
                    // shallow there.
                    if (val != null && val.GetType() != pReturnInfo.PropertyType)
                    {
                        val = ConvertXPLite(val, pReturnInfo.PropertyType);
                    }

                    pReturnInfo.SetValue(returnObject, val, null);
                }
            }

            // 複製欄位
            foreach (FieldInfo fInfo in obj.GetType().GetFields())
            {
                FieldInfo fReturnInfo = returnType.GetField(fInfo.Name);
                // Const fields are excluded because they cannot be set; other field values are
                // copied as-is with no conversion, so the target field must accept the source
                // value's type.
                if (fReturnInfo != null && fReturnInfo.IsLiteral == false)
                {
                    fReturnInfo.SetValue(returnObject, fInfo.GetValue(obj));
                }
            }
            return returnObject;
        }
        /// <summary>
        /// 單一有NaN，則NaN
        /// </summary>
        public float FloatSum(params float[] f)
        {
            // The first NaN or infinity met ends the loop: NaN gives NaN, and any infinity, even a
            // positive one, gives NegativeInfinity. For example {1, +Inf, NaN} gives
            // NegativeInfinity. Empty input gives 0.
            float sum = 0.0f;
            for (int i = 0; i < f.Length; i++)
            {
                if (float.IsNaN(f[i]))
                {
                    return float.NaN;
                }
                else if (float.IsInfinity(f[i]))
                {
                    return float.NegativeInfinity;
                }
                sum += f[i];
            }
            return sum;
        }
        /// <summary>
        /// 忽略NaN
        /// </summary>
        public float FloatSum2(params float[] f)
        {
            // Starting at NaN means empty input, or input with only NaN or infinite values,
            // returns NaN instead of 0; {NaN, 2, 3} gives 5.
            float sum = float.NaN;
            for (int i = 0; i < f.Length; i++)
            {
                if (!float.IsNaN(f[i]) && !float.IsInfinity(f[i]))
                {
                    if (float.IsNaN(sum))
                    {
                        sum = 0;
                    }
                    sum += f[i];
                }
            }
            return sum;
        }
        /// <summary>
        /// Nothing is released here; the method only satisfies IDisposable.
        /// </summary>
        public void Dispose()
        {
        }
        /// <summary>
        /// 暫用在CMU
        /// </summary>
        /// <returns></returns>
        public virtual bool IsPowerFail()
        {
            // Defaults to no power failure; only overriding structures report one.
            return false;
        }
        /// <summary>
        /// 資料時間區間
        /// </summary>
        public virtual DateRange GetDateRange()
        {
            // Callers must handle null, which means the structure has no date range.
            return null;
        }
        /// <summary>
        /// 紀錄週期
        /// </summary>
        public virtual int GetRecordPeriod()
        {
            // A period of 0 means none was defined by the subclass.
            return 0;
        }
        /// <summary>
        /// Bit i of value selects binaries[i], and the names are joined with commas; with {A,B,C}
        /// and value 5 the result is "A,C". Bits past the array's length are ignored, and no set
        /// bits gives "OK".
        /// </summary>
        public static String ConvertBinaryToString(String[] binaries, int value)
        {
            String result = "";
            for (int i = 0; i < binaries.Length; i++)
            {
                if ((value & (1 << i)) > 0)
                    result += (result.Length == 0 ? "" : ",") + binaries[i];
            }
            if (result.Length == 0)
            {
                result = "OK";
            }
            return result;
        }
        /// <summary>
        /// The override is empty and does not call the base implementation.
        /// </summary>
        public override void AfterConstruction()
        {
        }
    }
    /// <summary>
    /// Command bytes and pin support are required of every device structure, while Universal
    /// support is opt-in: UNIsupport is false and both UNI hooks do nothing unless overridden.
    /// </summary>
    [NonPersistent]
    [Serializable()]
    public abstract class CMstructure : QuadetorStructure  //與實際產品的溝通有關的變數都放在此類別
    { 
        /// <summary>
        /// retail的時候，讀取遠端的CMD值
        /// </summary>
        public abstract byte GetCMD();
        /// <summary>
        /// retail的時候，寫入遠端的CMD值
        /// </summary>
        public abstract byte SetCMD();
        public abstract bool HasPin();
        #region XPLiteObject
        public CMstructure() { }
        public CMstructure(Session session) : base(session) { }
        public CMstructure(Session session, DevExpress.Xpo.Metadata.XPClassInfo cInfo) : base(session, cInfo) { }
        #endregion
        /// <summary>
        /// 有Universal設定
        /// </summary>
        public virtual Boolean UNIsupport()
        {
            return false;
        }
        /// <summary>
        /// CMstructure的參數寫入UNI型的Usi的緩衝區
        /// </summary>
        public virtual void GetFromUNI(UniversalConfigs UNI)
        {

        }
        /// <summary>
        /// CMstructure的參數讀出UNI型的Usi的緩衝區
        /// </summary>
        public virtual void SetToUNI(UniversalConfigs UNI)
        {

        }
    }
    /// <summary>
    /// 沒有序列化的ArcConfig結構基礎類別
    /// </summary>
    [NonPersistent]
    public abstract class QuadetorStructureArcConfig : XPLiteObject
    {
        /// <summary>
        /// Unlike QuadetorStructure this class has no Serializable attribute, and both conversions
        /// also receive an SmpArcConfig that the subclass uses to read or write its fields.
        /// </summary>
        public QuadetorStructureArcConfig(Session session) : base(session) { }
        public QuadetorStructureArcConfig(Session session, DevExpress.Xpo.Metadata.XPClassInfo cInfo) : base(session, cInfo) { }
        public QuadetorStructureArcConfig() { }
        public abstract void fromByteArray(ByteArray data, QUADETOR.Structures.SMP.SmpArcConfig config);
        /// <summary>
        /// The output buffer is passed by ref, so an implementation may replace the caller's
        /// ByteArray, not just fill it.
        /// </summary>
        public abstract void toByteArray(ref ByteArray data, QUADETOR.Structures.SMP.SmpArcConfig config);
    }
    /// <summary>
    /// 沒有序列化的傳送Byte設定結構基礎類別
    /// </summary>
    public abstract class QuadetorStructureByteConfig : XPLiteObject
    {
        /// <summary>
        /// Unlike the other bases this class carries no NonPersistent attribute, and its
        /// conversions take a single config byte instead of a config object.
        /// </summary>
        public QuadetorStructureByteConfig(Session session) : base(session) { }
        public QuadetorStructureByteConfig() { }
        public abstract void fromByteArray(ByteArray data, byte configByte);
        public abstract void toByteArray(ref ByteArray data, byte configByte);
    }
}
