/*
 * Command-line host that takes an engine folder and a search key and loads the engines that
 * MusicSearchEngineHelper.GetSearchEngines returns for that folder. For each engine it prints the
 * name and author, runs one search, then fills in and prints each returned song's details.
 */
using System;
using GoogleMusicianInterface;

namespace Example
{
    /// <summary>
    /// The host's part: finds the engines in a folder and searches with each of them.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            // Both arguments are needed before anything is loaded; with fewer, only the usage line
            // is printed.
            if (args.Length < 2)
            {
                Console.WriteLine("Usage: mono Example.exe <engine folder> <search key>");
                return;
            }
            IMusicSearchEngine[] engines = MusicSearchEngineHelper.GetSearchEngines(args[0]);
            if (engines.Length == 0)
            {
                Console.WriteLine("No search engine found in {0}", args[0]);
                return;
            }
            foreach (IMusicSearchEngine engine in engines)
            {
                Console.WriteLine("{0} by {1}", engine.GetSearchEngineName(), engine.GetModuleAuthor());
                int count;
                // Asks for up to 10 results from index 0 with no proxy; count comes from the out
                // parameter and is printed as the engine reports it, apart from the songs array.
                SongInfo[] songs = engine.SearchSongs(args[1], 0, 10, null, out count);
                Console.WriteLine("{0} songs found", count);
                foreach (SongInfo si in songs)
                {
                    // The return value is ignored, so a song whose extra details were not fetched
                    // is still printed with the fields it already has.
                    engine.GetMoreSongInfo(si, null);
                    Console.WriteLine("{0} - {1} ({2}, {3}) {4}", si.Artist, si.Name, si.Album, si.Duration, si.SongDownloadUrl);
                }
            }
        }
    }
}
