using System.Collections.Generic;
using System.Threading;
using System.Web;
using DataModel;

namespace IDAL
{
    /// <summary>
    /// 文件搜索：SelectByKeyword starts the search, WaitFor returns once the first rows are in.
    /// </summary>
    public interface IDataSearch
    {
        void SelectByKeyword(List<string> KeyWords, DPageArgus pageArgus);
        void WaitFor();
        Thread GetStopThread();
        IList<DSearchData> GetSearchData();
    }

    /// <summary>
    /// 关键词分词
    /// </summary>
    public interface IKeyWord
    {
        IList<string> GetSegmentKeyWords(string keyWord);
        IList<string> GetSearchKeyWord(IList<string> segmentKeyWords);
    }

    /// <summary>
    /// 页面参数
    /// </summary>
    public interface IPageArgus
    {
        DPageArgus GetArgument(HttpContext context);
        bool IsArgument(DPageArgus pageArgus);
    }

    /// <summary>
    /// 结果页的HTML
    /// </summary>
    public interface IPageMaker
    {
        string GetPageBodyHTML(List<string> keyWord, List<DSearchData> searchData, DPageArgus pageArgus);
        string GetFootHTML(int totalLine, DPageArgus pageArgus);
    }

    /// <summary>
    /// FTP主机登记
    /// </summary>
    public interface IRegHost
    {
        bool IsExist(DRegHost regHost);
        bool IsCorrect(DRegHost regHost);
        void InsertToTemp(DRegHost regHost);
    }
}
