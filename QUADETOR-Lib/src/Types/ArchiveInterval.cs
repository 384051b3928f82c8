using log4net;

namespace QUADETOR.Types
{
  /// <summary>
  /// archive interval structure
  /// </summary>
  public class ArchiveInterval
  {
    protected readonly static ILog log = LogManager.GetLogger(typeof(ArchiveInterval));

    private uint _startAddress;
    private uint _stopAddress;

    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="start">start archive address</param>
    /// <param name="stop">stop archive address</param>
    public ArchiveInterval( uint start, uint stop )
    {
      // Swapped bounds are reordered, so the start never exceeds the stop after construction.
      if( start > stop ) {
        log.Debug("invalid parameters: " + start.ToString() + ">" + stop.ToString() );
        _startAddress = stop;
        _stopAddress = start;
      }
      else {
        _startAddress = start;
        _stopAddress = stop;
      }
    }

    #region properties

    /// <summary>
    /// archive start index
    /// </summary>
    public uint startAddress {
      // Setters skip the ordering check done in the constructor.
      get { return _startAddress; }
      set { _startAddress = value; }
    }

    /// <summary>
    /// results archive stop address
    /// </summary>
    public uint stopAddress {
      get {  return _stopAddress; }
      set { _stopAddress = value; }
    }

    /// <summary>
    /// results archive's archive records count
    /// </summary>
    public uint archiveCount {
      // Bounds are inclusive: 5 to 9 gives 5 records. If a setter makes start exceed stop, the
      // unsigned result wraps to a very large value.
      get { return stopAddress - startAddress + 1; }
    }
    #endregion

    /// <summary>
    /// string representation of data archive interval
    /// </summary>
    /// <returns>string</returns>
    public string ToString()
    {
      // A single-address interval prints as one number, for example "7" instead of "7 - 7".
      if( startAddress != stopAddress )
        return startAddress.ToString() + " - " + stopAddress.ToString();

      return startAddress.ToString();
    }
  }
}
