namespace QUADETOR.GUILib
{
    /// <summary>
    /// One row of the translation table in SetupForm: a text's name and its translation.
    /// </summary>
    public class TrRow
    {
        public string Name { get; set; }
        public string Translate { get; set; }

        public TrRow()
        {
        }

        public TrRow(string name, string translate)
        {
            Name = name;
            Translate = translate;
        }
    }
}
