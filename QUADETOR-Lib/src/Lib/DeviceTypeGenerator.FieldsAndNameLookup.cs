using System;
using System.Collections.Generic;
using System.Linq;

namespace QUADETOR.Lib
{
    public partial class CIdentificationI
    {
        public partial class DeviceTypeGenerator
        {
            #region [ Поля ]
            /// <summary>
            /// Тип прибора
            /// </summary>
            public EPropsType PropsType = EPropsType.SM;
            /// <summary>
            /// Тип устройства
            /// </summary>
            public EDeviceType DeviceType = EDeviceType.DT1_None;
            /// <summary>
            /// Список списков возможных типов устройства, которые можно составит из данной информации. 
            /// Поиск производится по всем сочетаниям.
            /// </summary>
            public List<List<EDeviceType>> AllDeviceTypes = new();
            /// <summary>
            /// Базовое имя устройства, которое гарантированно будет начинать результирующую строку типа, определенного этим устройством
            /// </summary>
            public string BaseName = "";
            /// <summary>
            /// Уникальный символ, который должен содержаться в поисковом запросе для точности. Более универсальный способ определения типа устройства по строке в сравнении с просто BaseName.
            /// </summary>
            public string UniqueSimbol = "";
            #endregion
            #region [ Методы ]
            /// <summary>
            /// Попытка определить тип устройства по имени (Например, для передачи его в виде строки, а потребовалась реконструкция этого устройства). 
            /// </summary>
            /// <param name="Name">Имя устройства</param>
            /// <param name="Precise">Строгое соблюдение имени. Результат будет null, если имя не соответствует какой-либо известной структуре устройства</param>
            /// <returns>Тип устройства, найденный по имени. Null, если имя не получилось обработать, независимо от установки Precise</returns>
            public static CIdentificationI FindByName(string Name, string QUADETOR_Name = "", bool Precise = true)
            {
                // Both inputs are trimmed before any matching, so leading or trailing spaces never
                // affect the result; a null Name or QUADETOR_Name throws here.
                Name = Name.Trim();
                QUADETOR_Name = QUADETOR_Name.Trim();
                var allModels = new List<(string, string)>();

                if (string.IsNullOrEmpty(QUADETOR_Name))
                {
                    // When no QUADETOR_Name is given it is derived from Name; the first returned
                    // pair is taken as the best guess and an empty list leaves it empty.
                    allModels = GetQUADETORName(Name, Precise);
                    QUADETOR_Name = allModels.Count > 0 ? allModels[0].Item1 : "";
                }

                // All matching below runs against QUADETOR_Name when one is known, otherwise
                // against the raw Name.
                string name = string.IsNullOrEmpty(QUADETOR_Name) ? Name : QUADETOR_Name;

                // Функция для сравнения строк с учетом позиции
                int CompareStringsFromStart(string str1, string str2)
                {
                    // Scores how many leading characters two strings share, stopping at the first
                    // mismatch. After the third matching space, spaces stop counting: "A B C D"
                    // against "A B C D" scores 6, not 7.
                    int count = 0;
                    int spacesCount = 0; // Счетчик пробелов
                    int minLength = Math.Min(str1.Length, str2.Length);

                    for (int i = 0; i < minLength; i++)
                    {
                        // Если символы не совпадают, останавливаем подсчет
                        if (str1[i] != str2[i])
                            break;

                        // Обработка пробелов
                        if (str1[i] == ' ')
                            spacesCount++;

                        // Начиная с третьего пробела пробелы больше не добавляются к счетчику
                        if (spacesCount >= 3)
                        {
                            if (str1[i] != ' ')
                                count++; // Продолжаем добавлять не пробельные символы
                        }
                        else
                        {
                            count++;
                        }
                    }

                    return count;
                }

                DeviceTypeGenerator? dg = null;

                List<DeviceTypeGenerator> allDg = GetAllDevices();
                // Longer base names are tried first, so a generator whose BaseName extends a
                // shorter one wins over it.
                allDg = allDg.OrderByDescending(x => x.BaseName.Length).ToList();
                // First pass: only generators with a UniqueSimbol, which must occur anywhere in
                // the name and whose BaseName must also prefix it.
                foreach (var dg1 in allDg)
                    if (!string.IsNullOrEmpty(dg1.UniqueSimbol) && name.Contains(dg1.UniqueSimbol))
                        if (!string.IsNullOrEmpty(dg1.BaseName) && name.StartsWith(dg1.BaseName))
                        {
                            dg = dg1;
                            break;
                        }

                // Second pass, only when the first found nothing: generators without a
                // UniqueSimbol, matched by BaseName prefix alone.
                if (dg == null)
                    foreach (var dg1 in allDg)
                        if (string.IsNullOrEmpty(dg1.UniqueSimbol) && !string.IsNullOrEmpty(dg1.BaseName) && name.StartsWith(dg1.BaseName))
                        {
                            dg = dg1;
                            break;
                        }

                if (dg == null) return null;

                CIdentificationI result = new();

                // One chosen index per layer of AllDeviceTypes; layers are resolved greedily, left
                // to right.
                var counters = new int[dg.AllDeviceTypes.Count];

                // Each layer keeps the winners of earlier layers fixed and tries every candidate
                // for the current one; later layers are left at their default while scoring.
                for (int i = 0; i < counters.Length; i++)                 // Для первых слоев значений считаем, что точно угадали. Затем цикл по этим слоям
                {
                    var experimentalDT = new EDeviceType[i + 1];            // Переменная для перебора - наш кандидат. Её заполняем последними параметрами
                    for (int j = 0; j < i; j++)
                        experimentalDT[j] = dg.AllDeviceTypes[j][counters[j]];    // Заполняем значениями предыдущих тестов, если мы на нулевом тесте - то этот цикл даст 0 итераций

                    var metrics = new int[dg.AllDeviceTypes[i].Count];      //Массив оценок каждого кандидата
                    for (int j = 0; j < dg.AllDeviceTypes[i].Count; j++)                          // Цикл по текущим кандидатам
                    {
                        experimentalDT[i] = dg.AllDeviceTypes[i][j];        // Заполняем последний параметр
                        // The same result object is reused for every candidate, so each call is
                        // expected to rebuild it from the given types.
                        string testResult = GetCIdentificationI(result, dg.PropsType, dg.DeviceType, experimentalDT).GetDeviceTypeString(false);
                        metrics[j] = CompareStringsFromStart(name, testResult);
                    }

                    // Only a strictly greater score replaces the leader, so ties and all-zero
                    // scores keep the earliest candidate, index 0.
                    int bigestMetric = 0;                  // Ищем кандидата с самой большой оценкой. При равенстве оценок будет выбран тип который идет первым в перечислении
                    int bigestMetricIndex = 0;
                    for (int j = 0; j < metrics.Length; j++)
                        if (metrics[j] > bigestMetric)
                        {
                            bigestMetric = metrics[j];
                            bigestMetricIndex = j;
                        }

                    counters[i] = bigestMetricIndex;        // Запоминаем счетчик для текущей степени свободы
                }

                // Заново определим, чему равен тип устройства
                EDeviceType[] bestDT = new EDeviceType[counters.Length];
                for (int i = 0; i < counters.Length; i++)
                    bestDT[i] = dg.AllDeviceTypes[i][counters[i]];
                // The final object is rebuilt from the chosen indexes, as the loop left it holding
                // the last tried candidate.
                result = GetCIdentificationI(result, dg.PropsType, dg.DeviceType, bestDT);

                // Если полученное устройство не равно исходному, то что-то пошло не так                
                if (result.GetDeviceTypeString(false) != name)
                {
                    // A string that still differs means the greedy choice failed; Precise decides
                    // between null and the nearest guess.
                    if (Precise)
                        return null;
                    else
                        return result;
                }

                // Если QUADETOR_Name не задан - то просто вернем результат (на данный момент result - есть лучший кандидат)
                if (string.IsNullOrEmpty(QUADETOR_Name) || QUADETOR_Name == Name)
                    return result;

                // Если QUADETOR_Name задан и Name не равно QUADETOR_Name, то эта ситуация допустима - производим подбор OM для полной идентичности с Name

                // Определим, к какому индексу у нас есть насадка 
                var allMods = new EDeviceType[]
                { EDeviceType.DT6_MOD_DIOS, EDeviceType.DT6_MOD_UMD, EDeviceType.DT6_MOD_HELV, EDeviceType.DT6_MOD_STAN, EDeviceType.DT6_MOD_HALFW, EDeviceType.DT6_MOD_DK_ELVIS, EDeviceType.DT6_MOD_WOHNER, EDeviceType.DT6_MOD_ALIAS1 };
                // Finds the first layer holding any of the listed mod types; only that layer is
                // varied to reach the exact Name.
                int index = -1;
                for (int i = 0; i < dg.AllDeviceTypes.Count; i++)
                {
                    for (int j = 0; j < allMods.Length; j++)
                        if (dg.AllDeviceTypes[i].Contains(allMods[j]))
                        {
                            index = i;
                            break;
                        }
                    if (index != -1)
                        break;
                }
                // Without such a layer Name cannot be reconciled, and null is returned even when
                // Precise is false.
                if (index == -1) return null;         // Если подходящая насадка не найдена

                for (int i = 0; i < dg.AllDeviceTypes[index].Count; i++)
                {
                    bestDT[index] = dg.AllDeviceTypes[index][i];
                    // The candidate is built into result itself, so the object returned here is
                    // the one whose string equalled Name.
                    if (GetCIdentificationI(result, dg.PropsType, dg.DeviceType, bestDT).GetDeviceTypeString(false) == Name)
                        return result;          // Получилось спасти ситуацию!
                }

                // Если спасти полное имя не получилось, но задан QUADETOR_Name и Name - то попробуем хотя бы QUADETOR_Name
                if (!Precise && allModels.Count > 0)
                {
                    // Fallback aims at the second item of the first derived pair; allModels is
                    // only filled when QUADETOR_Name was not supplied.
                    for (int i = 0; i < dg.AllDeviceTypes[index].Count; i++)
                    {
                        bestDT[index] = dg.AllDeviceTypes[index][i];
                        if (GetCIdentificationI(result, dg.PropsType, dg.DeviceType, bestDT).GetDeviceTypeString(false) == allModels[0].Item2)
                            return result;          // Получилось спасти ситуацию!
                    }
                }

                // When nothing matched, result holds the last mod variant tried, not the earlier
                // best match.
                if (!Precise)
                    return result;
                return null;
            }

            /// <summary>
            /// Генерация всех строковых обозначений, составленных из данных в Generator
            /// </summary>
            public List<string> GetAllNames()
            {
                // Сначала мы составим все вариации индексов в массивах AllDeviceTypes
                var layerCount = AllDeviceTypes.Count;
                // Product of all layer sizes; an empty layer makes it 0 and no names are produced.
                // Large families can overflow int.
                int numCombinations = 1;
                foreach (var list in AllDeviceTypes)
                    numCombinations *= list.Count;

                // На основе рассчитанных индексов составим все возможные device types, получая из них уникальные строки
                CIdentificationI result = new();
                var final = new List<string>(numCombinations);
                var combination = new EDeviceType[layerCount];
                for (int i = 0; i < numCombinations; i++)
                {
                    // Treats i as a mixed-radix number, layer 0 being the fastest digit: with
                    // sizes 2 and 3, i = 5 gives indexes 1 and 2.
                    int rest = i;
                    for (int j = 0; j < layerCount; j++)
                    {
                        combination[j] = AllDeviceTypes[j][rest % AllDeviceTypes[j].Count];
                        rest /= AllDeviceTypes[j].Count;
                    }
                    // Names are added in index order and duplicates are kept when different
                    // combinations render the same string.
                    result = GetCIdentificationI(result, PropsType, DeviceType, combination);
                    final.Add(result.GetDeviceTypeString(false));
                }
                return final;
            }
            #endregion
        }
    }


}
