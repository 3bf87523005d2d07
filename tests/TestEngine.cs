using System.Net;
using GoogleMusicianInterface;
using GoogleMusicianInterface.Helpers;

namespace Backend.Tests
{
    /// <summary>
    /// The engine a caller hands in: the only class in this assembly that implements
    /// IMusicSearchEngine. LoadSetting keeps the "Greeting" value of its saved settings.
    /// </summary>
    public class TestEngine : IMusicSearchEngine
    {
        public const string EngineName = "TestEngine";
        public string Greeting = "unset";

        public string GetSearchEngineName() { return EngineName; }
        public string GetModuleAuthor() { return "Backend tests"; }
        public bool OpenSettingForm() { return false; }

        public bool LoadSetting()
        {
            XmlHelper.ReadString(MusicSearchEngineHelper.ReadSettingXml(GetSearchEngineName()), "Greeting", ref Greeting);
            return true;
        }

        public SongInfo[] SearchSongs(string key, int startIndex, int returnCount, WebProxy proxy, out int resultCount)
        {
            resultCount = 0;
            return new SongInfo[] { };
        }

        public bool GetMoreSongInfo(SongInfo si, WebProxy proxy) { return false; }
    }
}
