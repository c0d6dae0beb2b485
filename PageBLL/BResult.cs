/*
 * Drives a search page. GetArgument reads and checks the page arguments from the HTTP context.
 * GetSearchData segments the keyword, runs the data search and waits for it to finish. GetBodyHtml
 * and GetFootHTML pass the results to a page maker. Failures are reported through events instead
 * of exceptions, together with a null or empty return.
 */
using DataModel;

namespace PageBLL
{
    using KeyWord = System.Collections.Generic.List<string>;
    using SearchData = System.Collections.Generic.List<DSearchData>;
    using System.Threading;
    using DALFactory = IDAL;

    public delegate void keyWordFinish(KeyWord KeyWords, DPageArgus PageArgus);

    public delegate void Errors();

    public class BResult
    {
        /// <summary>
        /// Static factory shared by every instance; each method asks it for a new interface object.
        /// </summary>
        private static readonly DALFactory.DALFactory BResultDAL =
            new DALFactory.DALFactory();

        public event keyWordFinish KeyWordFinished;

        public event Errors ArgsError;

        public event Errors SearchNoData;

        public event Errors KeyWordErrorOrNull;

        public BResult()
        {
        }

        /// <summary>
        /// Set only by GetSearchData after the search has finished waiting; null until then.
        /// </summary>
        private Thread RunningThread = null;

        public DPageArgus GetArgument(System.Web.HttpContext CurrentContext)
        {
            DALFactory.IPageArgus ipageArgus = BResultDAL.CreatePageArgus();
            DPageArgus pageArgus = ipageArgus.GetArgument(CurrentContext);

            // When the check fails, ArgsError fires and null is returned, so callers must test the
            // result before passing it on.
            if (!ipageArgus.IsArgument(pageArgus))
            {
                ArgsError();

                return null;
            }

            return pageArgus;
        }

        public SearchData GetSearchData(DPageArgus pageArgus)
        {
            DALFactory.IKeyWord ikeyWord = BResultDAL.CreateKeyWord();
            DALFactory.IDataSearch idataSearch = BResultDAL.CreateDataSearch();
            
            KeyWord ListSegmentKeyWord = (KeyWord)
                ikeyWord.GetSegmentKeyWords(pageArgus.KeyWord);

            // Derived before the null check below, so GetSearchKeyWord receives a null list when
            // segmentation yields none.
            KeyWord ListSearchKeyWord = (KeyWord)
                ikeyWord.GetSearchKeyWord(ListSegmentKeyWord);

            // 没有关键词
            if (ListSegmentKeyWord == null)
            {
                KeyWordErrorOrNull();

                return new SearchData();
            }

            // An empty segment list is handled like null: the event fires and an empty result is
            // returned.
            if (ListSegmentKeyWord.Count == 0)
            {
                KeyWordErrorOrNull();

                return new SearchData();
            }

            // 分词完成
            KeyWordFinished(ListSegmentKeyWord, pageArgus);

            // 取得结果
            idataSearch.SelectByKeyword(ListSearchKeyWord, pageArgus);
            // Blocks until the search completes, so the thread and data read below reflect the
            // finished search.
            idataSearch.WaitFor();
            RunningThread = idataSearch.GetStopThread();

            SearchData SearchData = (SearchData)idataSearch.GetSearchData();

            // Null and empty results both raise SearchNoData and return a new list, so this method
            // never returns null.
            if (SearchData == null)
            {
                SearchNoData();

                return new SearchData();
            }

            if (SearchData.Count == 0)
            {
                SearchNoData();

                return new SearchData();
            }

            return SearchData;
        }

        public string GetFootHTML(int totalLine, DPageArgus pageArgus)
        {
            DALFactory.IPageMaker ipageMaker = BResultDAL.CreatePageMaker();

            return ipageMaker.GetFootHTML(totalLine, pageArgus);
        }

        public string GetBodyHtml(SearchData SearchData, KeyWord KeyWords, DPageArgus PageArgs)
        {
            DALFactory.IPageMaker ipageMaker = BResultDAL.CreatePageMaker();

            // The page maker takes the keywords first, unlike this method's parameter order.
            return ipageMaker.GetPageBodyHTML(KeyWords, SearchData, PageArgs);
        }

        public Thread GetRunningThread()
        {
            return this.RunningThread;
        }
    }
}
