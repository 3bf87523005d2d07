/*
 * Contract that plugin search engines implement, covering naming, settings, a song search with a
 * resultCount out parameter, and fetching more details for one song through a proxy.
 */
using System.Net;
using System.Windows.Forms;

namespace GoogleMusicianInterface
{
    public interface IMusicSearchEngine
    {
        string GetSearchEngineName();
        string GetModuleAuthor();
        bool OpenSettingForm();
        bool LoadSetting();
        SongInfo[] SearchSongs(string key, int startIndex, int returnCount, WebProxy proxy, out int resultCount);
        bool GetMoreSongInfo(SongInfo si, WebProxy proxy);
    }
}
