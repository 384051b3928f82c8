/*
 * Supplies the import panel with a built-in set of conversion tables for CSV files from two kinds
 * of measuring instrument. GetDefaultTable builds two CTable entries and wraps them in one
 * ConvertTables. Each CTable pairs an integer pair, one or more date/time patterns and an array of
 * CCell entries. Each CCell links a pair of header strings, such as "I1 1 s MAX" and "A", to a
 * quantity group, an aggregate, a channel name, a unit, a value kind or time pattern, and a
 * multiplier string. The code keeps no state and reads no file itself.
 */
using System.Linq.Expressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

#nullable enable
namespace ENVIS.App
{
    public partial class ImportCsvPanel : XtraUserControl
    {
        /// <summary>
        /// Takes no input and reads no fields. It builds every array and object from literals, so
        /// each call returns newly allocated tables. Changing a default mapping means editing the
        /// literals below. A cell's position in its array is simply the order written here, and
        /// nothing in this method sorts or deduplicates the cells.
        /// </summary>
        private ConvertTables GetDefaultTable()
         {
 
            #region FLUKE
            
            // The first table passes {7, 8} and the two patterns "dd.MM.yyyy" and "HH:mm:ss".
            // These match its two Time cells, headed "Datum" and "Uhrzeit", so date and clock time
            // come from separate columns. Energy cells (kind "Counter", units Wh, varh or VAh)
            // pass 6 as their first argument and null group and aggregate; every other cell in
            // both tables passes 0. Each max or min reading has a companion cell, such as
            // "I1Time", with unit "s", pattern "HH:mm:ss" and an empty second header string.
            var fluke = new CTable[]
            {
                new CTable(new[] {7, 8}, new[] {"dd.MM.yyyy", "HH:mm:ss"}, new[]
                {
                    new CCell(0, "Time", null, "Time", "s", "dd.MM.yyyy", "×1", new[] {"Datum", ""}),
                    new CCell(6, null, null, "3EP", "Wh", "Counter", "×1", new[] {"Ep", "Wh"}),
                    new CCell(6, null, null, "3EP-", "Wh", "Counter", "×1", new[] {"Ep-", "Wh"}),
                    new CCell(6, null, null, "3EP+", "Wh", "Counter", "×1", new[] {"Ep+", "Wh"}),
                    new CCell(6, null, null, "3EQ", "varh", "Counter", "×1", new[] {"Eq", "varh"}),
                    new CCell(6, null, null, "3EQL+", "varh", "Counter", "×1", new[] {"Eq/q1", "varh"}),
                    new CCell(6, null, null, "3EQL-", "varh", "Counter", "×1", new[] {"Eq/q2", "varh"}),
                    new CCell(6, null, null, "3EQC-", "varh", "Counter", "×1", new[] {"Eq/q3", "varh"}),
                    new CCell(6, null, null, "3EQC+", "varh", "Counter", "×1", new[] {"Eq/q4", "varh"}),
                    new CCell(6, null, null, "3ES", "VAh", "Counter", "×1", new[] {"Es", "VAh"}),
                    new CCell(6, null, null, "3ES-", "VAh", "Counter", "×1", new[] {"Es-", "VAh"}),
                    new CCell(6, null, null, "3ES+", "VAh", "Counter", "×1", new[] {"Es+", "VAh"}),
                    new CCell(0, "f", "avg", "f", "Hz", "Value", "×1", new[] {"F", "Hz"}),
                    new CCell(0, "f", "max", "f", "Hz", "Value", "×1", new[] {"F 1 s MAX", "Hz"}),
                    new CCell(0, "f", "min", "f", "Hz", "Value", "×1", new[] {"F 1 s MIN", "Hz"}),
                    new CCell(0, "f", "max", "fTime", "s", "HH:mm:ss", "×1", new[] {"F Uhrzeit MAX '1 s'", ""}),
                    new CCell(0, "f", "min", "fTime", "s", "HH:mm:ss", "×1", new[] {"F Uhrzeit MIN '1 s'", ""}),
                    new CCell(0, "I", "avg", "I1", "A", "Value", "×1", new[] {"I1", "A"}),
                    new CCell(0, "I", "max", "I1", "A", "Value", "×1", new[] {"I1 1 s MAX", "A"}),
                    new CCell(0, "I", "min", "I1", "A", "Value", "×1", new[] {"I1 1 s MIN", "A"}),
                    new CCell(0, "I", "max", "I1Time", "s", "HH:mm:ss", "×1", new[] {"I1 Uhrzeit MAX '1 s'", ""}),
                    new CCell(0, "I", "min", "I1Time", "s", "HH:mm:ss", "×1", new[] {"I1 Uhrzeit MIN '1 s'", ""}),
                    new CCell(0, "Harmonics/THDI", "avg", "THDI1", "%", "Value", "×1", new[] {"I1-THD", "%"}),
                    new CCell(0, "I", "avg", "I2", "A", "Value", "×1", new[] {"I2", "A"}),
                    new CCell(0, "I", "max", "I2", "A", "Value", "×1", new[] {"I2 1 s MAX", "A"}),
                    new CCell(0, "I", "min", "I2", "A", "Value", "×1", new[] {"I2 1 s MIN", "A"}),
                    new CCell(0, "I", "max", "I2Time", "s", "HH:mm:ss", "×1", new[] {"I2 Uhrzeit MAX '1 s'", ""}),
                    new CCell(0, "I", "min", "I2Time", "s", "HH:mm:ss", "×1", new[] {"I2 Uhrzeit MIN '1 s'", ""}),
                    new CCell(0, "Harmonics/THDI", "avg", "THDI2", "%", "Value", "×1", new[] {"I2-THD", "%"}),
                    new CCell(0, "I", "avg", "I3", "A", "Value", "×1", new[] {"I3", "A"}),
                    new CCell(0, "I", "max", "I3", "A", "Value", "×1", new[] {"I3 1 s MAX", "A"}),
                    new CCell(0, "I", "min", "I3", "A", "Value", "×1", new[] {"I3 1 s MIN", "A"}),
                    new CCell(0, "I", "max", "I3Time", "s", "HH:mm:ss", "×1", new[] {"I3 Uhrzeit MAX '1 s'", ""}),
                    new CCell(0, "I", "min", "I3Time", "s", "HH:mm:ss", "×1", new[] {"I3 Uhrzeit MIN '1 s'", ""}),
                    new CCell(0, "Harmonics/THDI", "avg", "THDI3", "%", "Value", "×1", new[] {"I3-THD", "%"}),
                    new CCell(0, "I", "avg", "IN", "A", "Value", "×1", new[] {"IN", "A"}),
                    new CCell(0, "I", "max", "IN", "A", "Value", "×1", new[] {"IN 1 s MAX", "A"}),
                    new CCell(0, "I", "min", "IN", "A", "Value", "×1", new[] {"IN 1 s MIN", "A"}),
                    new CCell(0, "I", "max", "INTime", "s", "HH:mm:ss", "×1", new[] {"IN Uhrzeit MAX '1 s'", ""}),
                    new CCell(0, "I", "min", "INTime", "s", "HH:mm:ss", "×1", new[] {"IN Uhrzeit MIN '1 s'", ""}),
                    new CCell(0, "Harmonics/THDI", "avg", "THDIN", "%", "Value", "×1", new[] {"IN-THD", "%"}),
                    new CCell(0, "P", "avg", "P1", "W", "Value", "×1", new[] {"P1", "W"}),
                    new CCell(0, "P", "avg", "P1-", "W", "Value", "×1", new[] {"P1-", "W"}),
                    new CCell(0, "P", "avg", "P1+", "W", "Value", "×1", new[] {"P1+", "W"}),
                    new CCell(0, "P", "avg", "P2", "W", "Value", "×1", new[] {"P2", "W"}),
                    new CCell(0, "P", "avg", "P2-", "W", "Value", "×1", new[] {"P2-", "W"}),
                    new CCell(0, "P", "avg", "P2+", "W", "Value", "×1", new[] {"P2+", "W"}),
                    new CCell(0, "P", "avg", "P3", "W", "Value", "×1", new[] {"P3", "W"}),
                    new CCell(0, "P", "avg", "P3-", "W", "Value", "×1", new[] {"P3-", "W"}),
                    new CCell(0, "P", "avg", "P3+", "W", "Value", "×1", new[] {"P3+", "W"}),
                    new CCell(0, "P", "avg", "3P", "W", "Value", "×1", new[] {"PT", "W"}),
                    new CCell(0, "P", "avg", "3P-", "W", "Value", "×1", new[] {"PT-", "W"}),
                    new CCell(0, "P", "avg", "3P+", "W", "Value", "×1", new[] {"PT+", "W"}),
                    new CCell(0, "Q", "avg", "Q1", "var", "Value", "×1", new[] {"Q1", "var"}),
                    new CCell(0, "Q", "avg", "Q1-", "var", "Value", "×1", new[] {"Q1-", "var"}),
                    new CCell(0, "Q", "avg", "Q1+", "var", "Value", "×1", new[] {"Q1+", "var"}),
                    new CCell(0, "Q", "avg", "Q2", "var", "Value", "×1", new[] {"Q2", "var"}),
                    new CCell(0, "Q", "avg", "Q2-", "var", "Value", "×1", new[] {"Q2-", "var"}),
                    new CCell(0, "Q", "avg", "Q2+", "var", "Value", "×1", new[] {"Q2+", "var"}),
                    new CCell(0, "Q", "avg", "Q3", "var", "Value", "×1", new[] {"Q3", "var"}),
                    new CCell(0, "Q", "avg", "Q3-", "var", "Value", "×1", new[] {"Q3-", "var"}),
                    new CCell(0, "Q", "avg", "Q3+", "var", "Value", "×1", new[] {"Q3+", "var"}),
                    new CCell(0, "Q", "avg", "3Q", "var", "Value", "×1", new[] {"QT", "var"}),
                    new CCell(0, "Q", "avg", "3Q-", "var", "Value", "×1", new[] {"QT-", "var"}),
                    new CCell(0, "Q", "avg", "3Q+", "var", "Value", "×1", new[] {"QT+", "var"}),
                    new CCell(0, "S", "avg", "S1", "VA", "Value", "×1", new[] {"S1", "VA"}),
                    new CCell(0, "S", "avg", "S2", "VA", "Value", "×1", new[] {"S2", "VA"}),
                    new CCell(0, "S", "avg", "S3", "VA", "Value", "×1", new[] {"S3", "VA"}),
                    new CCell(0, "S", "avg", "3S", "VA", "Value", "×1", new[] {"ST", "VA"}),
                    new CCell(0, "U", "avg", "U12", "V", "Value", "×1", new[] {"U12", "V"}),
                    new CCell(0, "U", "max", "U12", "V", "Value", "×1", new[] {"U12 1 s MAX", "V"}),
                    new CCell(0, "U", "min", "U12", "V", "Value", "×1", new[] {"U12 1 s MIN", "V"}),
                    new CCell(0, "U", "max", "U12Time", "s", "HH:mm:ss", "×1", new[] {"U12 Uhrzeit MAX '1 s'", ""}),
                    new CCell(0, "U", "min", "U12Time", "s", "HH:mm:ss", "×1", new[] {"U12 Uhrzeit MIN '1 s'", ""}),
                    new CCell(0, "Harmonics/THDU", "avg", "THDU12", "%", "Value", "×1", new[] {"U12-THD", "%"}),
                    new CCell(0, "U", "avg", "U23", "V", "Value", "×1", new[] {"U23", "V"}),
                    new CCell(0, "U", "max", "U23", "V", "Value", "×1", new[] {"U23 1 s MAX", "V"}),
                    new CCell(0, "U", "min", "U23", "V", "Value", "×1", new[] {"U23 1 s MIN", "V"}),
                    new CCell(0, "U", "max", "U23Time", "s", "HH:mm:ss", "×1", new[] {"U23 Uhrzeit MAX '1 s'", ""}),
                    new CCell(0, "U", "min", "U23Time", "s", "HH:mm:ss", "×1", new[] {"U23 Uhrzeit MIN '1 s'", ""}),
                    new CCell(0, "Harmonics/THDU", "avg", "THDU23", "%", "Value", "×1", new[] {"U23-THD", "%"}),
                    new CCell(0, "U", "avg", "U31", "V", "Value", "×1", new[] {"U31", "V"}),
                    new CCell(0, "U", "max", "U31", "V", "Value", "×1", new[] {"U31 1 s MAX", "V"}),
                    new CCell(0, "U", "min", "U31", "V", "Value", "×1", new[] {"U31 1 s MIN", "V"}),
                    new CCell(0, "U", "max", "U31Time", "s", "HH:mm:ss", "×1", new[] {"U31 Uhrzeit MAX '1 s'", ""}),
                    new CCell(0, "U", "min", "U31Time", "s", "HH:mm:ss", "×1", new[] {"U31 Uhrzeit MIN '1 s'", ""}),
                    new CCell(0, "Harmonics/THDU", "avg", "THDU31", "%", "Value", "×1", new[] {"U31-THD", "%"}),
                    new CCell(0, "Time", null, "Time", "s", "HH:mm:ss", "×1", new[] {"Uhrzeit", ""}),
                    new CCell(0, "U", "avg", "U1", "V", "Value", "×1", new[] {"V1", "V"}),
                    new CCell(0, "U", "max", "U1", "V", "Value", "×1", new[] {"V1 1 s MAX", "V"}),
                    new CCell(0, "U", "min", "U1", "V", "Value", "×1", new[] {"V1 1 s MIN", "V"}),
                    new CCell(0, "U", "max", "U1Time", "s", "HH:mm:ss", "×1", new[] {"V1 Uhrzeit MAX '1 s'", ""}),
                    new CCell(0, "U", "min", "U1Time", "s", "HH:mm:ss", "×1", new[] {"V1 Uhrzeit MIN '1 s'", ""}),
                    new CCell(0, "Harmonics/THDU", "avg", "THDU1", "%", "Value", "×1", new[] {"V1-THD", "%"}),
                    new CCell(0, "U", "avg", "U2", "V", "Value", "×1", new[] {"V2", "V"}),
                    new CCell(0, "U", "max", "U2", "V", "Value", "×1", new[] {"V2 1 s MAX", "V"}),
                    new CCell(0, "U", "min", "U2", "V", "Value", "×1", new[] {"V2 1 s MIN", "V"}),
                    new CCell(0, "U", "max", "U2Time", "s", "HH:mm:ss", "×1", new[] {"V2 Uhrzeit MAX '1 s'", ""}),
                    new CCell(0, "U", "min", "U2Time", "s", "HH:mm:ss", "×1", new[] {"V2 Uhrzeit MIN '1 s'", ""}),
                    new CCell(0, "Harmonics/THDU", "avg", "THDU2", "%", "Value", "×1", new[] {"V2-THD", "%"}),
                    new CCell(0, "U", "avg", "U3", "V", "Value", "×1", new[] {"V3", "V"}),
                    new CCell(0, "U", "max", "U3", "V", "Value", "×1", new[] {"V3 1 s MAX", "V"}),
                    new CCell(0, "U", "min", "U3", "V", "Value", "×1", new[] {"V3 1 s MIN", "V"}),
                    new CCell(0, "U", "max", "U3Time", "s", "HH:mm:ss", "×1", new[] {"V3 Uhrzeit MAX '1 s'", ""}),
                    new CCell(0, "U", "min", "U3Time", "s", "HH:mm:ss", "×1", new[] {"V3 Uhrzeit MIN '1 s'", ""}),
                    new CCell(0, "Harmonics/THDU", "avg", "THDU3", "%", "Value", "×1", new[] {"V3-THD", "%"})
                }),
            
            #endregion
            //Metrel
                new CTable(new[] { 9, 10 }, new []{"dd.MM.yyyy HH:mm"}, new[]
                {
                    new CCell(0, "P", "avg", "P1", "W", "Value", "k ×10^3", new []{"Active Power L1 [10m] (kW)", "Avg"}),
                    new CCell(0, "P", "max", "P1", "W", "Value", "k ×10^3", new []{"Active Power L1 [10m] (kW)", "Max"}),
                    new CCell(0, "P", "min", "P1", "W", "Value", "k ×10^3", new []{"Active Power L1 [10m] (kW)", "Min"}), 
                    new CCell(0, "P", "avg", "P2", "W", "Value", "k ×10^3", new []{"Active Power L2 [10m] (kW)", "Avg"}),
                    new CCell(0, "P", "max", "P2", "W", "Value", "k ×10^3", new []{"Active Power L2 [10m] (kW)", "Max"}),
                    new CCell(0, "P", "min", "P2", "W", "Value", "k ×10^3", new []{"Active Power L2 [10m] (kW)", "Min"}),
                    new CCell(0, "P", "avg", "P3", "W", "Value", "k ×10^3", new []{"Active Power L3 [10m] (kW)", "Avg"}),
                    new CCell(0, "P", "max", "P3", "W", "Value", "k ×10^3", new []{"Active Power L3 [10m] (kW)", "Max"}),
                    new CCell(0, "P", "min", "P3", "W", "Value", "k ×10^3", new []{"Active Power L3 [10m] (kW)", "Min"}),
                    new CCell(0, "P", "avg", "3P", "W", "Value", "k ×10^3", new []{"Active Power Sum L1-L3 [10m] (kW)", "Avg"}),
                    new CCell(0, "P", "max", "3P", "W", "Value", "k ×10^3", new []{"Active Power Sum L1-L3 [10m] (kW)", "Max"}),
                    new CCell(0, "P", "min", "3P", "W", "Value", "k ×10^3", new []{"Active Power Sum L1-L3 [10m] (kW)", "Min"}),
                    new CCell(0, "S", "avg", "3S", "VA", "Value", "k ×10^3", new []{"Apparent Power Sum L1-L3 [10m] (kVA)", "Avg"}),
                    new CCell(0, "S", "max", "3S", "VA", "Value", "k ×10^3", new []{"Apparent Power Sum L1-L3 [10m] (kVA)", "Max"}),
                    new CCell(0, "S", "min", "3S", "VA", "Value", "k ×10^3", new []{"Apparent Power Sum L1-L3 [10m] (kVA)", "Min"}),
                    new CCell(0, "Harmonics/Qfh", "avg", "3Qfh", "var", "Value", "k ×10^3", new []{"Blindleistung Grundschwingung Summe L1..L3 [10m] (kvar)", "Avg"}),
                    new CCell(0, "Harmonics/Qfh", "max", "3Qfh", "var", "Value", "k ×10^3", new []{"Blindleistung Grundschwingung Summe L1..L3 [10m] (kvar)", "Max"}),
                    new CCell(0, "Harmonics/Qfh", "min", "3Qfh", "var", "Value", "k ×10^3", new []{"Blindleistung Grundschwingung Summe L1..L3 [10m] (kvar)", "Min"}),
                    new CCell(0, "Cos", null, "3Cosφ", "", "Value", "×1", new []{"cos phi(math.) Sum L1-L3 [10m] ()", "Avg"}),
                    new CCell(0, "Cos", "max", "3Cosφ", "", "Value", "×1", new []{"cos phi(math.) Sum L1-L3 [10m] ()", "Max"}),
                    new CCell(0, "Cos", "min", "3Cosφ", "", "Value", "×1", new []{"cos phi(math.) Sum L1-L3 [10m] ()", "Min"}),
                    new CCell(0, "Cos", null, "3Cosφ", "", "Value", "×1", new []{"cos phi(math.) Summe L1..L3 [10m] ()", "Avg"}),
                    new CCell(0, "Cos", "max", "3Cosφ", "", "Value", "×1", new []{"cos phi(math.) Summe L1..L3 [10m] ()", "Max"}),
                    new CCell(0, "Cos", "min", "3Cosφ", "", "Value", "×1", new []{"cos phi(math.) Summe L1..L3 [10m] ()", "Min"}),
                    new CCell(0, "I", "avg", "I1", "A", "Value", "×1", new []{"Current effective L1 [10m] (A)", "Avg"}),
                    new CCell(0, "I", "max", "I1", "A", "Value", "×1", new []{"Current effective L1 [10m] (A)", "Max"}),
                    new CCell(0, "I", "min", "I1", "A", "Value", "×1", new []{"Current effective L1 [10m] (A)", "Min"}),
                    new CCell(0, "I", "avg", "I2", "A", "Value", "×1", new []{"Current effective L2 [10m] (A)", "Avg"}),
                    new CCell(0, "I", "max", "I2", "A", "Value", "×1", new []{"Current effective L2 [10m] (A)", "Max"}),
                    new CCell(0, "I", "min", "I2", "A", "Value", "×1", new []{"Current effective L2 [10m] (A)", "Min"}),
                    new CCell(0, "I", "avg", "I3", "A", "Value", "×1", new []{"Current effective L3 [10m] (A)", "Avg"}),
                    new CCell(0, "I", "max", "I3", "A", "Value", "×1", new []{"Current effective L3 [10m] (A)", "Max"}),
                    new CCell(0, "I", "min", "I3", "A", "Value", "×1", new []{"Current effective L3 [10m] (A)", "Min"}),
                    new CCell(0, "I", "avg", "3I", "A", "Value", "×1", new []{"Current effective Sum L1-L3 [10m] (A)", "Avg"}),
                    new CCell(0, "I", "max", "3I", "A", "Value", "×1", new []{"Current effective Sum L1-L3 [10m] (A)", "Max"}),
                    new CCell(0, "I", "min", "3I", "A", "Value", "×1", new []{"Current effective Sum L1-L3 [10m] (A)", "Min"}),
                    new CCell(0, "Time", null, "Record time", "s", "dd.MM.yyyy HH:mm", "×1", new []{"End time", ""}),
                    new CCell(0, "Harmonics/Qfh", "avg", "3Qfh", "var", "Value", "k ×10^3", new []{"Reactive power fundamental Sum L1-L3 [10m] (kvar)", "Avg"}),
                    new CCell(0, "Harmonics/Qfh", "max", "3Qfh", "var", "Value", "k ×10^3", new []{"Reactive power fundamental Sum L1-L3 [10m] (kvar)", "Max"}),
                    new CCell(0, "Harmonics/Qfh", "min", "3Qfh", "var", "Value", "k ×10^3", new []{"Reactive power fundamental Sum L1-L3 [10m] (kvar)", "Min"}),
                    new CCell(0, "S", "avg", "3S", "VA", "Value", "k ×10^3", new []{"Scheinleistung Summe L1..L3 [10m] (kVA)", "Avg"}),
                    new CCell(0, "S", "max", "3S", "VA", "Value", "k ×10^3", new []{"Scheinleistung Summe L1..L3 [10m] (kVA)", "Max"}),
                    new CCell(0, "S", "min", "3S", "VA", "Value", "k ×10^3", new []{"Scheinleistung Summe L1..L3 [10m] (kVA)", "Min"}),
                    new CCell(0, "U", "avg", "U1", "V", "Value", "×1", new []{"Spannung effektiv L1 [10m] (V)", "Avg"}),
                    new CCell(0, "U", "max", "U1", "V", "Value", "×1", new []{"Spannung effektiv L1 [10m] (V)", "Max"}),
                    new CCell(0, "U", "min", "U1", "V", "Value", "×1", new []{"Spannung effektiv L1 [10m] (V)", "Min"}),
                    new CCell(0, "U", "avg", "U2", "V", "Value", "×1", new []{"Spannung effektiv L2 [10m] (V)", "Avg"}),
                    new CCell(0, "U", "max", "U2", "V", "Value", "×1", new []{"Spannung effektiv L2 [10m] (V)", "Max"}),
                    new CCell(0, "U", "min", "U2", "V", "Value", "×1", new []{"Spannung effektiv L2 [10m] (V)", "Min"}),
                    new CCell(0, "U", "avg", "U3", "V", "Value", "×1", new []{"Spannung effektiv L3 [10m] (V)", "Avg"}),
                    new CCell(0, "U", "max", "U3", "V", "Value", "×1", new []{"Spannung effektiv L3 [10m] (V)", "Max"}),
                    new CCell(0, "U", "min", "U3", "V", "Value", "×1", new []{"Spannung effektiv L3 [10m] (V)", "Min"}),
                    new CCell(0, "I", "avg", "I1", "A", "Value", "×1", new []{"Strom effektiv L1 [10m] (A)", "Avg"}),
                    new CCell(0, "I", "max", "I1", "A", "Value", "×1", new []{"Strom effektiv L1 [10m] (A)", "Max"}),
                    new CCell(0, "I", "min", "I1", "A", "Value", "×1", new []{"Strom effektiv L1 [10m] (A)", "Min"}),
                    new CCell(0, "I", "avg", "I2", "A", "Value", "×1", new []{"Strom effektiv L2 [10m] (A)", "Avg"}),
                    new CCell(0, "I", "max", "I2", "A", "Value", "×1", new []{"Strom effektiv L2 [10m] (A)", "Max"}),
                    new CCell(0, "I", "min", "I2", "A", "Value", "×1", new []{"Strom effektiv L2 [10m] (A)", "Min"}),
                    new CCell(0, "I", "avg", "I3", "A", "Value", "×1", new []{"Strom effektiv L3 [10m] (A)", "Avg"}),
                    new CCell(0, "I", "max", "I3", "A", "Value", "×1", new []{"Strom effektiv L3 [10m] (A)", "Max"}),
                    new CCell(0, "I", "min", "I3", "A", "Value", "×1", new []{"Strom effektiv L3 [10m] (A)", "Min"}),
                    new CCell(0, "I", "avg", "3I", "A", "Value", "×1", new []{"Strom effektiv Summe L1..L3 [10m] (A)", "Avg"}),
                    new CCell(0, "I", "max", "3I", "A", "Value", "×1", new []{"Strom effektiv Summe L1..L3 [10m] (A)", "Max"}),
                    new CCell(0, "I", "min", "3I", "A", "Value", "×1", new []{"Strom effektiv Summe L1..L3 [10m] (A)", "Min"}),
                    new CCell(0, "U", "avg", "U1", "V", "Value", "×1", new []{"Voltage effective L1 [10m] (V)", "Avg"}),
                    new CCell(0, "U", "max", "U1", "V", "Value", "×1", new []{"Voltage effective L1 [10m] (V)", "Max"}),
                    new CCell(0, "U", "min", "U1", "V", "Value", "×1", new []{"Voltage effective L1 [10m] (V)", "Min"}),
                    new CCell(0, "U", "avg", "U2", "V", "Value", "×1", new []{"Voltage effective L2 [10m] (V)", "Avg"}),
                    new CCell(0, "U", "max", "U2", "V", "Value", "×1", new []{"Voltage effective L2 [10m] (V)", "Max"}),
                    new CCell(0, "U", "min", "U2", "V", "Value", "×1", new []{"Voltage effective L2 [10m] (V)", "Min"}),
                    new CCell(0, "U", "avg", "U3", "V", "Value", "×1", new []{"Voltage effective L3 [10m] (V)", "Avg"}),
                    new CCell(0, "U", "max", "U3", "V", "Value", "×1", new []{"Voltage effective L3 [10m] (V)", "Max"}),
                    new CCell(0, "U", "min", "U3", "V", "Value", "×1", new []{"Voltage effective L3 [10m] (V)", "Min"}),
                    new CCell(0, "P", "avg", "P1", "W", "Value", "k ×10^3", new []{"Wirkleistung L1 [10m] (kW)", "Avg"}),
                    new CCell(0, "P", "max", "P1", "W", "Value", "k ×10^3", new []{"Wirkleistung L1 [10m] (kW)", "Max"}),
                    new CCell(0, "P", "min", "P1", "W", "Value", "k ×10^3", new []{"Wirkleistung L1 [10m] (kW)", "Min"}),
                    new CCell(0, "P", "avg", "P2", "W", "Value", "k ×10^3", new []{"Wirkleistung L2 [10m] (kW)", "Avg"}),
                    new CCell(0, "P", "max", "P2", "W", "Value", "k ×10^3", new []{"Wirkleistung L2 [10m] (kW)", "Max"}),
                    new CCell(0, "P", "min", "P2", "W", "Value", "k ×10^3", new []{"Wirkleistung L2 [10m] (kW)", "Min"}),
                    new CCell(0, "P", "avg", "P3", "W", "Value", "k ×10^3", new []{"Wirkleistung L3 [10m] (kW)", "Avg"}),
                    new CCell(0, "P", "max", "P3", "W", "Value", "k ×10^3", new []{"Wirkleistung L3 [10m] (kW)", "Max"}),
                    new CCell(0, "P", "min", "P3", "W", "Value", "k ×10^3", new []{"Wirkleistung L3 [10m] (kW)", "Min"}),
                    new CCell(0, "P", "avg", "3P", "W", "Value", "k ×10^3", new []{"Wirkleistung Summe L1..L3 [10m] (kW)", "Avg"}),
                    new CCell(0, "P", "max", "3P", "W", "Value", "k ×10^3", new []{"Wirkleistung Summe L1..L3 [10m] (kW)", "Max"}),
                    new CCell(0, "P", "min", "3P", "W", "Value", "k ×10^3", new []{"Wirkleistung Summe L1..L3 [10m] (kW)", "Min"})
                })
            };

            // The variable named fluke holds both tables, in the order listed, and both go into
            // the returned ConvertTables. The second table passes {9, 10} and the single combined
            // pattern "dd.MM.yyyy HH:mm". Its time cell is headed "End time". Several header
            // spellings lead to the same target: "Active Power L1 [10m] (kW)" with "Avg" and
            // "Wirkleistung L1 [10m] (kW)" with "Avg" both map to group "P", aggregate "avg",
            // channel "P1". Headers in kW, kVA or kvar record the base unit W, VA or var together
            // with the "k ×10^3" multiplier string. All other cells carry "×1".
            return new ConvertTables(fluke);
        }
    }
}
