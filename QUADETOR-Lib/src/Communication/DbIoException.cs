/*
 * Exception type that only passes a message string to Exception.
 */
using System;
using QUADETOR.Communication;
using log4net;

namespace QUADETOR.Communication
{
    public class DbIoException : Exception
    {
        public DbIoException(string message) : base(message) { }
    }

}
