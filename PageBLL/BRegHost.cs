/*
 * Checks a registration model and stores it through a data-access object built by a shared
 * factory. The steps run in order: the correctness check, then the existence check, then the
 * insert. Each call raises exactly one of FineError, Exist or Finish.
 */
using DataModel;

namespace PageBLL
{
    using DALFactory = IDAL;

    public delegate void Error();

    public class BRegHost
    {
        private static readonly DALFactory.DALFactory
            BRegHostDAL = new DALFactory.DALFactory();

        public event Error Exist;

        public event Error FineError;

        public event Error Finish;

        public BRegHost()
        {
        }

        /// <summary>
        /// Each event is invoked without a null check, so handlers must be attached to all three
        /// before calling.
        /// </summary>
        public void InsertToTemp(DRegHost regHost)
        {
            DALFactory.IRegHost iregHost = BRegHostDAL.CreateRegHost();

            if (!iregHost.IsCorrect(regHost))
            {
                FineError();

                return;
            }

            if (iregHost.IsExist(regHost))
            {
                Exist();

                return;
            }

            iregHost.InsertToTemp(regHost);

            Finish();
        }
    }
}
