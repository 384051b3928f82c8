/*
 * Holds a named e-mail group and its member list, compared and shown by the group name alone, with
 * MailListString giving each member as text.
 */
using System;

namespace QUADETOR.Remoting.Structures {
    [Serializable]
    public class EmailGroupS
    {
        /// <summary>
        /// Only the group names are compared; two groups with different member lists but the same
        /// name are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return ((obj as EmailGroupS).EmailGroup == this.EmailGroup);
        }

        public string EmailGroup { get; set; }
        public System.Collections.Generic.List<Email> MailList { get; set; }

        public override string ToString()
        {
            return this.EmailGroup;
        }

        /// <summary>
        /// Builds a new list on every read and leaves out null entries, so its count can be smaller
        /// than MailList's.
        /// </summary>
        public System.Collections.Generic.List<string> MailListString 
        {
            get 
            {
                System.Collections.Generic.List<string> retList = new System.Collections.Generic.List<string>();
                foreach (Email em in this.MailList) 
                {
                    if (em != null)
                    {
                        retList.Add(em.ToString());
                    }
                }
                return retList;
            }
        }

        /// <summary>
        /// Starts with an empty list so MailListString can be read right after construction.
        /// </summary>
        public EmailGroupS() { this.MailList = new System.Collections.Generic.List<Email>(); }

        public EmailGroupS(string mailgroup, System.Collections.Generic.List<Email> maillist) 
        {
            this.EmailGroup = mailgroup;
            // Keeps the passed list reference itself, so later changes made through the caller's
            // list show up in this group too.
            this.MailList = maillist;
        }
    }
}
