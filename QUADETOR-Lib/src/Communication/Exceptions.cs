/*
 * Two application exceptions for communication errors: InvalidStructureException can hold one
 * ByteArray, and WrongReplyException holds two, passed as request and answer. The parameterless,
 * message-only and message-plus-exception constructors of InvalidStructureException forward to the
 * three-argument one with nulls. The byte arrays sit in private fields that have no accessor in
 * these classes.
 */
using System;
using QUADETOR.Structures;

namespace QUADETOR.Communication
{
    public class InvalidStructureException : ApplicationException
    {
        ByteArray structure;
        public InvalidStructureException(string message, Exception ex, ByteArray structure) : base(message, ex) { this.structure = structure; }
        public InvalidStructureException(string message, ByteArray structure) : base(message, null) { this.structure = structure; }
        public InvalidStructureException() : this("",null,null) { }
        public InvalidStructureException(string message) : this(message, null, null) { }
        public InvalidStructureException(string message, Exception ex) : this(message, ex, null) { }
    }

    public class WrongReplyException : ApplicationException
    {
        ByteArray request, answer;
        public WrongReplyException(string message, ByteArray req, ByteArray ans) : base(message)
        {
            this.request = req;
            this.answer = ans;
        }
        public WrongReplyException() : this(null,null,null) { }
        public WrongReplyException(string message) : this(message,null,null) { }
    }
}
