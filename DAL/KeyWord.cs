using System;
using System.Collections.Generic;
using IDAL;

public class KeyWord : IKeyWord
{
    /// <summary>
    /// 词典表名，由 WordMemoryReader 读入
    /// </summary>
    private const string DictionaryTable = "WordDictionary";

    private string FullKeyWord = "";

    /// <summary>
    /// Whitespace separates parts; inside a part, forward maximum matching against the dictionary.
    /// A run of letters or digits that no dictionary word covers stays one word, and any other
    /// uncovered character is a word of its own.
    /// </summary>
    IList<string> IKeyWord.GetSegmentKeyWords(string keyWord)
    {
        List<string> words = new List<string>();
        FullKeyWord = keyWord == null ? "" : keyWord.Trim();
        if (FullKeyWord == "")
            return words;

        HashSet<string> dictionary = new HashSet<string>();
        int maxLength = 0;
        WordMemoryReader reader = new WordMemoryReader(DictionaryTable);
        string line;
        while ((line = reader.ReadLine()) != null)
        {
            dictionary.Add(line);
            maxLength = Math.Max(maxLength, line.Length);
        }
        reader.Close();

        foreach (string part in FullKeyWord.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
        {
            string run = "";
            int i = 0;
            while (i < part.Length)
            {
                string match = null;
                for (int length = Math.Min(maxLength, part.Length - i); length > 0 && match == null; length--)
                {
                    if (dictionary.Contains(part.Substring(i, length)))
                        match = part.Substring(i, length);
                }
                if (match == null && char.IsLetterOrDigit(part[i]))
                {
                    run += part[i];
                    i++;
                    continue;
                }
                if (run != "")
                    words.Add(run);
                run = "";
                words.Add(match ?? part[i].ToString());
                i += match == null ? 1 : match.Length;
            }
            if (run != "")
                words.Add(run);
        }
        return words;
    }

    /// <summary>
    /// The whole keyword as typed first, then its words.
    /// </summary>
    IList<string> IKeyWord.GetSearchKeyWord(IList<string> segmentKeyWords)
    {
        if (segmentKeyWords == null)
            return null;
        List<string> searchWords = new List<string>();
        searchWords.Add(FullKeyWord);
        searchWords.AddRange(segmentKeyWords);
        return searchWords;
    }
}
