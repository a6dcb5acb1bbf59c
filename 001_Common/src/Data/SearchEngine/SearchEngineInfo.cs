/*
 * An immutable value holding four fields that only the constructor sets: the NameCheck,
 * DisplayName and SearchKeywordToken strings, plus an ImageIndex.
 */
namespace FenvaLio.SightMax.Data.SearchEngine
{
    public struct SearchEngineInfo
	{
        public readonly string NameCheck;
        public readonly string DisplayName;
        public readonly string SearchKeywordToken;
        public readonly int ImageIndex;
        public SearchEngineInfo(string sNameCheck, string sDisplayName, string sSearchKeywordToken, int nImageIndex)
	    {
            NameCheck = sNameCheck;
            DisplayName = sDisplayName;
            SearchKeywordToken = sSearchKeywordToken;
            ImageIndex = nImageIndex;
	    }
	}
}
