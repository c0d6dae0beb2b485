using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using DataModel;
using PageBLL;
using Xunit;

namespace Tests
{
    /// <summary>Search, paging, the host list and host registration, through BResult, BRegHost and BDeepSearch as the pages join them.</summary>
    public class SiteTests
    {
        static bool loaded;

        public SiteTests()
        {
            if (loaded)
                return;
            // Once an HttpContext is made, Mono's System.Web reads settings from a web.config in place of
            // this test's configuration file, so every setting is read (and kept) first.
            string settings = GobalData.GetConnectionString() + GobalData.GetDataDALPath() + GobalData.GetDataSearchPath() +
                GobalData.GetKeyWordsPath() + GobalData.GetPageArgusPath() + GobalData.GetPageMaker() + GobalData.GetRegHostPath() +
                GobalData.GetMaxLine() + GobalData.GetPageLine() + Common.SQLServer.DbHelperSQL.connectionString;
            string rows = "insert into LoginIP values (1, '127.0.0.1', 21, 'anonymous', 'guest');" +
                "insert into LoginIP values (2, '127.0.0.2', 2121, 'user', 'pass');" +
                "insert into LoginIP values (3, '127.0.0.3', 21, 'anonymous', 'guest');" +
                "insert into Files values (1, 1, '电影', '/pub/', 0, 0);" +
                "insert into Files values (2, 1, 'movie.avi', '/pub/电影/', 7340032, 1);" +
                "insert into Files values (3, 2, '电影', '/', 4096, 1);" +
                "insert into Files values (4, 2, '电影介绍.txt', '/docs/', 12, -1);" +
                "insert into Files values (5, 2, '音乐.mp3', '/', 12, 3);" +
                "insert into Files values (6, 1, 'unsized.iso', '/', null, -1)";
            for (int i = 0; i < 45; i++)
                rows += ";insert into Files values (" + (100 + i) + ", 1, 'song" + i.ToString("d2") + ".mp3', '/music/', 1000, 3)";
            Ftp(rows);
            loaded = true;
        }

        static void Ftp(string sql)
        {
            using (SqlConnection connection = new SqlConnection(GobalData.GetConnectionString()))
            {
                connection.Open();
                new SqlCommand(sql, connection).ExecuteNonQuery();
            }
        }

        /// <summary>What Result.aspx shows for a query string, and the events BResult raised.</summary>
        class Page
        {
            public List<string> Events = new List<string>();
            public List<DSearchData> Data;
            public string Body, Foot;

            public Page(string query)
            {
                BResult result = new BResult();
                List<string> words = null;
                result.ArgsError += () => Events.Add("ArgsError");
                result.KeyWordErrorOrNull += () => Events.Add("KeyWordErrorOrNull");
                result.SearchNoData += () => Events.Add("SearchNoData");
                result.KeyWordFinished += (keyWords, args) => words = keyWords;
                DPageArgus pageArgus = result.GetArgument(new HttpContext(new HttpRequest("Result.aspx", "http://localhost/Result.aspx", query), new HttpResponse(new StringWriter())));
                if (pageArgus == null)
                    return;
                Data = result.GetSearchData(pageArgus);
                if (result.GetRunningThread() != null)
                    result.GetRunningThread().Join();
                Body = result.GetBodyHtml(Data, words, pageArgus);
                Foot = result.GetFootHTML(Data.Count, pageArgus);
            }
        }

        static string Names(Page page)
        {
            return string.Join(",", page.Data.Select(d => d.ServerIP + d.FilePath + d.FileName));
        }

        [Fact]
        public void SearchFindsByNameInsideAFolderAndByPrefix()
        {
            Page page = new Page("type=4&kw=%u7535%u5F71&strlin=0&ip=0");
            Assert.Empty(page.Events);
            // The exact name first, then what lies in the matched folder, then names that start with a
            // word (the exact names again among them), then the matched folders.
            Assert.Equal("127.0.0.2/电影,127.0.0.1/pub/电影/movie.avi,127.0.0.1/pub/电影,127.0.0.2/电影,127.0.0.2/docs/电影介绍.txt,127.0.0.1/pub/电影", Names(page));
            // Mono writes every character past ASCII as a numeric entity.
            string shown = HttpUtility.HtmlDecode(page.Body);
            Assert.Contains("<span class=\"colors\">电影</span>介绍.txt", shown);
            Assert.Contains("ftp://user:pass@127.0.0.2:2121/docs/电影介绍.txt", shown);

            Assert.Equal("127.0.0.1/pub/电影/movie.avi,127.0.0.1/pub/电影", Names(new Page("type=1&kw=%u7535%u5F71&strlin=0&ip=127.0.0.1")));
            Assert.Equal("127.0.0.1/pub/电影,127.0.0.1/pub/电影", Names(new Page("type=0&kw=%u7535%u5F71&strlin=0&ip=127.0.0.1")));
        }

        [Fact]
        public void SearchErrors()
        {
            Assert.Equal(new[] { "KeyWordErrorOrNull" }, new Page("type=4&kw=+&strlin=0&ip=0").Events);
            Assert.Equal(new[] { "SearchNoData" }, new Page("type=4&kw=nothing&strlin=0&ip=0").Events);
            Assert.Equal(new[] { "ArgsError" }, new Page("type=9&kw=song&strlin=0&ip=0").Events);
            // A row that cannot be read ends the search instead of the process.
            Assert.Equal(new[] { "SearchNoData" }, new Page("type=4&kw=unsized.iso&strlin=0&ip=0").Events);
        }

        [Fact]
        public void FooterOnPageThreeLinksBackAndOn()
        {
            Page page = new Page("type=3&kw=song&strlin=20&ip=0&uid=");
            Assert.Equal(45, page.Data.Count);
            Assert.Equal(10, Regex.Matches(page.Body, "class=\"tabwid\"").Count);
            Assert.Contains("song20.mp3", page.Body);
            Assert.Equal(new[] { "上一页", "1", "2", "4", "5", "下一页" }, Regex.Matches(page.Foot, @"\[([^\]]+)\]</a>").Cast<Match>().Select(m => m.Groups[1].Value));
            Assert.Contains("3&nbsp;", page.Foot);

            string next = HttpUtility.HtmlDecode(Regex.Match(page.Foot, "href=\"Result.aspx\\?([^\"]*)\">\\[下一页").Groups[1].Value);
            Page following = new Page(next);
            Assert.Contains("song30.mp3", following.Body);
            Assert.DoesNotContain("song29.mp3", following.Body);
        }

        [Fact]
        public void HostListHasTheHostsWithFiles()
        {
            DataTable hosts = new BDeepSearch().GetFromDB();
            Assert.Equal(new[] { "127.0.0.2", "127.0.0.1" }, hosts.Rows.Cast<DataRow>().Select(r => (string)r[0]));
        }

        [Fact]
        public void RegisterAHost()
        {
            List<string> events = new List<string>();
            BRegHost regHost = new BRegHost();
            regHost.FineError += () => events.Add("FineError");
            regHost.Exist += () => events.Add("Exist");
            regHost.Finish += () => events.Add("Finish");
            regHost.InsertToTemp(new DRegHost("127.0.0.9", 21, "Anonymous", "Anonymous"));
            regHost.InsertToTemp(new DRegHost("127.0.0.9", 21, "anonymous", "Anonymous"));
            regHost.InsertToTemp(new DRegHost("127.0.0.256", 21, "Anonymous", "Anonymous"));
            regHost.InsertToTemp(new DRegHost("127.0.0.9", 21, "", "Anonymous"));
            Assert.Equal(new[] { "Finish", "Exist", "FineError", "FineError" }, events);
            // Each check gives its connection back to the pool of 100.
            for (int i = 0; i < 100; i++)
                regHost.InsertToTemp(new DRegHost("127.0.0.9", 21, "Anonymous", "Anonymous"));
            Assert.Equal(104, events.Count);
        }

        [Fact]
        public void SegmenterRules()
        {
            IDAL.IKeyWord keyWord = new IDAL.DALFactory().CreateKeyWord();
            Assert.Equal(new[] { "中国", "电影", "abc123", "-", "x", "你好", "世界" }, keyWord.GetSegmentKeyWords(" 中国电影 abc123-x  你好世界 "));
            Assert.Equal(new[] { "中国电影 abc123-x  你好世界", "中国", "电影", "abc123", "-", "x", "你好", "世界" },
                keyWord.GetSearchKeyWord(keyWord.GetSegmentKeyWords(" 中国电影 abc123-x  你好世界 ")));
            Assert.Equal(new[] { "电视剧", "集" }, keyWord.GetSegmentKeyWords("电视剧集"));
            Assert.Empty(keyWord.GetSegmentKeyWords(null));
            Assert.Empty(keyWord.GetSegmentKeyWords("   "));
            Assert.Null(keyWord.GetSearchKeyWord(null));
        }

        [Fact]
        public void ArgumentRules()
        {
            IDAL.IPageArgus pageArgus = new IDAL.DALFactory().CreatePageArgus();
            Assert.True(pageArgus.IsArgument(new DPageArgus("0", "4", null, "a", 0)));
            Assert.True(pageArgus.IsArgument(new DPageArgus("127.200.10.255", "0", "", "", 30)));
            Assert.False(pageArgus.IsArgument(new DPageArgus("0", "5", null, "a", 0)));
            Assert.False(pageArgus.IsArgument(new DPageArgus("0", "", null, "a", 0)));
            Assert.False(pageArgus.IsArgument(new DPageArgus("1.2.3.256", "4", null, "a", 0)));
            Assert.False(pageArgus.IsArgument(new DPageArgus("1.2.3", "4", null, "a", 0)));
            Assert.False(pageArgus.IsArgument(new DPageArgus(null, "4", null, "a", 0)));
            Assert.False(pageArgus.IsArgument(new DPageArgus("0", "4", null, null, 0)));
            Assert.False(pageArgus.IsArgument(new DPageArgus("0", "4", null, "a", -1)));
            Assert.False(pageArgus.IsArgument(null));
            DPageArgus read = pageArgus.GetArgument(new HttpContext(new HttpRequest("", "http://localhost/Result.aspx", "type=4&kw=a&strlin=x&ip=0"), new HttpResponse(new StringWriter())));
            Assert.False(pageArgus.IsArgument(read));
        }
    }
}
