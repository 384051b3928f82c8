/*
 * Holds one unit of work: the TaskInfo it was built from, its status (starting Inactive), the
 * device manager and worker attached to it, and links to neighbouring tasks.
 */
using ENVIS.Communication;


using QUADETOR.Structures;
using QUADETOR.Structures.ESmodule;
using QUADETOR.Structures.Event;
using QUADETOR.Structures.Meteo;
using QUADETOR.Types;

using QUADETOR.Communication;
using QUADETOR.Lib;
using QUADETOR.Communication.PPP_GSM;


namespace ENVIS.Get
{
    public class Task
    {
        public enum TaskStatus
        {
            Inactive, Active, Completed
        }

        public Task(TaskInfo ti)
        {
            this.ti = ti;
        }
        public DeviceManager devM;
        /// <summary>
        /// Next and Previous link tasks into a doubly linked chain.
        /// </summary>
        public Task Next;
        public Task Previous;
        public TaskInfo ti;
        public TaskBW bw;
        public TaskStatus Status = TaskStatus.Inactive;
    }
}
