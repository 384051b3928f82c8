namespace QUADETOR.Lib
{
    /// <summary>
    /// Text shown for a device while (or after) a background job runs, and whether it reports a fault.
    /// </summary>
    public class BackGroundInfo
    {
        public string Text;
        public bool IsError;

        public BackGroundInfo(string text)
        {
            Text = text;
        }

        public BackGroundInfo(string text, bool isError)
        {
            Text = text;
            IsError = isError;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
