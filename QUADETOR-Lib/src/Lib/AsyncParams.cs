/*
 * Bundles five untyped inputs, five untyped results and an integer krok, all null or zero at
 * first, as the argument AsyncOperation.DoWork hands its worker.
 */
namespace QUADETOR.Lib
{
    public class AsyncParams
    {
        public object tag1 = null;
        public object tag2 = null;
        public object tag3 = null;
        public object tag4 = null;
        public object tag5 = null;

        public object res1 = null;
        public object res2 = null;
        public object res3 = null;
        public object res4 = null;
        public object res5 = null;

        public int krok = 0;
    }
}
