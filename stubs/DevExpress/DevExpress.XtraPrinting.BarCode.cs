// Stand-in for the DevExpress namespace DevExpress.XtraPrinting.BarCode (not served by any registry): bar code kinds, members as the project calls them.
namespace DevExpress.XtraPrinting.BarCode
{
    /// <summary>Base of the bar code kinds a bar code control can draw; the plain stand-in prints its text.</summary>
    public class BarCodeGeneratorBase { }
    public class Code128Generator : BarCodeGeneratorBase { public Code128Charset CharacterSet { get; set; } }
    public class QRCodeGenerator : BarCodeGeneratorBase
    {
        public QRCodeCompactionMode CompactionMode { get; set; }
        public QRCodeErrorCorrectionLevel ErrorCorrectionLevel { get; set; }
        public QRCodeVersion Version { get; set; }
    }
    public enum Code128Charset { CharsetAuto, CharsetA, CharsetB, CharsetC }
    public enum QRCodeCompactionMode { Numeric, AlphaNumeric, Byte }
    public enum QRCodeErrorCorrectionLevel { L, M, Q, H }
    public enum QRCodeVersion { AutoVersion, Version1, Version2, Version3, Version4, Version5, Version6, Version7, Version8, Version9, Version10 }
    public enum BarCodeOrientation { Normal, UpsideDown, RotateLeft, RotateRight }
}
