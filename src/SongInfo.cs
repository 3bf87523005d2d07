/*
 * Mutable record of one song's search details and download state, which search engines return from
 * SearchSongs and fill in through its public fields.
 */
using System;
using System.IO;

namespace GoogleMusicianInterface
{
    public class SongInfo
    {
        public String Id;
        public String Name;
        public String Artist;
        public String Album;
        public TimeSpan Duration;
        public String SongListenUrl;
        public String SongDownloadUrl;
        public String LyricsUrl;
        public String AlbumThumbnailUrl;
        public String Label;
        public long Length;
        public String FileName;
        public string FolderName;
        public string Status;

        private double _DownloadPercent;
        public double DownloadPercent
        {
            get { return _DownloadPercent; }
            // Values outside 0 to 1 are ignored rather than clamped, so setting 1.5 leaves the
            // previous fraction in place.
            set { if (value >= 0 && value <= 1) { _DownloadPercent = value; } }
        }
        

        public string FullFileName
        {
            // Path.Combine throws if FolderName or FileName is null, so both must be set before
            // this is read.
            get { return System.IO.Path.Combine(FolderName, FileName);}
        }

    }
}
