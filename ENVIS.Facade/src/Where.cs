/*
 * Pairs a System.Type with a name, both public fields set by the constructor.
 */
namespace ENVIS.Facade
{
    public class Where
    {
        public Where(System.Type type, string name)
        {
            this.Type = type;
            this.Name = name;
        }

        public System.Type Type;
        public string Name;       
    }
}
