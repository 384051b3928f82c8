/*
 * Common call sequence for the database, binary-file and spreadsheet outputs: record, then
 * archives with configs, then rows, then FinishAndClose.
 */
using ENVIS.Model;
using QUADETOR.Structures;

namespace ENVIS.Facade
{
    public interface IDataOutput
    {
        SmpMeasNameDB SaveNewRecord(SmpMeasNameDB record);
        void SaveNewArvhive(ArchDescriptionDB archive, QuadetorStructure[] Configs);
        void SaveNewArvhive(ArchDescriptionDB archive, QuadetorStructure[] Configs, RowCollection Rows);
        bool SaveRow(QuadetorStructure row);
        void FinishAndClose();
    }
}
