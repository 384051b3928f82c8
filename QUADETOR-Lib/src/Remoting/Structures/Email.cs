/*
 * Wraps a single email address string. Equality and ToString both reduce to that address, so two
 * instances holding the same text compare equal.
 */
namespace QUADETOR.Remoting.Structures {
    public class Email
    {
        public override bool Equals(object obj)
        {
            return ((obj as Email).EmailAddr == this.EmailAddr);
        }

        public string EmailAddr { get; set; }

        public override string ToString()
        {
            return this.EmailAddr;
        }

        public Email() { }

        public Email(string mail) { this.EmailAddr = mail; }
    }
}
