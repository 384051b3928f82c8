/*
 * Reads stored configuration records for an archive and turns them into an ordered property list.
 * GetArchConfig merges the configs returned by the data source into one structure. GetProps
 * combines that structure with a config supplied by the caller, then lists, sorts and
 * array-expands the archive type's properties.
 */
using System;
using System.Collections.Generic;
using ENVIS.DAL;
using QUADETOR.Types;
using ENVIS.Model;
using QUADETOR.Structures;
using QUADETOR.Structures.SMP;

namespace ENVIS.Facade
{
    public class DSFunctions
    {
        /// <summary>
        /// Archive types derived from SmpSimonMainDBBase merge their SmpConfigsDB entries.
        /// Otherwise only the SmyzArchiveDataDB archive numbered 0 merges its SMYConfigs statuses,
        /// and every other archive gets null.
        /// </summary>
        public static QuadetorStructure GetArchConfig(IDataSource ds, SmpMeasNameDB record, ArchDescriptionDB archive, DateRange range, IDisposable s)
        {
            if (!archive.archType.IsSubclassOf(typeof(SmpSimonMainDBBase)))
            {
                if (archive.archType == typeof(SmyzArchiveDataDB) && archive.ArchNum==0)//подгружаем конфигурацию в первом архиве zl
                {
                    QuadetorStructure[] hhkds = ds.GetConfigs(record, archive, range, s);
                    SmyzStatusDB configs = null;
                    // Entries of other types are skipped, so with no matching entry the result
                    // stays null.
                    for (int j = 0; j < hhkds.Length; j++)
                        if (hhkds[j] is SMYConfigs)
                            configs |= (hhkds[j] as SMYConfigs).status;
                    return configs;
                }
                return null;
            }
            QuadetorStructure[] hhk = ds.GetConfigs(record, archive, range, s);
            SmpArcConfigDB configs1 = null;
            for (int j = 0; j < hhk.Length; j++)
                if (hhk[j] is SmpConfigsDB)
                    configs1 |= (SmpArcConfig)((hhk[j] as SmpConfigsDB).arcConfig);

            return configs1;
        }

        public static List<PropertyDescEx> GetProps(IDataSource ds, SmpMeasNameDB record, ArchDescriptionDB archive, DateRange range, SmpArcConfigDB arcConfig, IDisposable s)
        {
            QuadetorStructure arsCfg = GetArchConfig(ds, record, archive, range, s);

            if (arsCfg is SmpArcConfigDB)
                arsCfg = (arsCfg as SmpArcConfigDB)&(SmpArcConfig)arcConfig;

            List<PropertyDescEx> RtList = QuantityDescriptAttribute.sortProps(PropertyDescEx.GetProperties(archive.archType,arsCfg),
                                                                                                           SmpSimonMainDBBase.BandOrder);
            ModelFunc.ExtractArrays(RtList,arsCfg, true);
            return RtList;
        }
    }
}
