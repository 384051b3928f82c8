/*
 * Connect returns true without doing other work, and Disconnect takes no action.
 */
namespace ENVIS.Business
{
    public class Logger
    {
        public bool Connect()
        {
            return true;
        }

        public void Disconnect()
        {

        }



    }
}
