/*
 * xUnit tests for MusicSearchEngineHelper, XmlHelper and SongInfo. Before each test the
 * constructor points the static SettingFolderPath into a fresh GUID-named temp folder, and Dispose
 * deletes that folder afterwards, so saved settings do not carry over between tests. The tests
 * cover loading engine assemblies from a folder, skipping a non-assembly file and handling an
 * absent folder. They also cover saving a TreeNode of settings and reading it back as strings,
 * ints and booleans, the null, false and exception results for bad settings, and the range check
 * on DownloadPercent.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using GoogleMusicianInterface;
using GoogleMusicianInterface.Helpers;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// One class, so the tests that set the static SettingFolderPath never run in parallel. Each
    /// test gets its own temp folder; the settings path under it is written with backslashes like
    /// the library's own, so under Mono it needs MONO_IOMAP=all.
    /// </summary>
    public class BackendTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own GUID root; the "N"
        /// format leaves out hyphens.
        /// </summary>
        private readonly string tempRoot = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public BackendTests()
        {
            MusicSearchEngineHelper.SettingFolderPath = Path.Combine(tempRoot, @"quateDex\Tests\PluginSettings");
        }

        public void Dispose()
        {
            // The existence check covers tests that never wrote anything under the root; the
            // delete is recursive.
            if (Directory.Exists(tempRoot)) Directory.Delete(tempRoot, true);
        }

        /// <summary>
        /// Builds one settings entry: the node's Text holds the key and its Name holds the value.
        /// </summary>
        private static TreeNode Leaf(string key, string value)
        {
            TreeNode tn = new TreeNode(key);
            tn.Name = value;
            return tn;
        }

        [Fact]
        public void GetSearchEnginesLoadsEachEngineDllInAFolder()
        {
            TreeNode root = new TreeNode("Settings");
            root.Nodes.Add(Leaf("Greeting", "saved"));
            // The settings are saved before loading because the test expects the engine that
            // GetSearchEngines returns to have already read Greeting through LoadSetting.
            Assert.True(MusicSearchEngineHelper.SaveSetting(TestEngine.EngineName, root));
            string folder = Path.Combine(tempRoot, "engines");
            Directory.CreateDirectory(folder);
            string testsDll = typeof(TestEngine).Assembly.Location;
            File.Copy(testsDll, Path.Combine(folder, Path.GetFileName(testsDll)));
            // A file with a .dll name but no assembly inside must be skipped, so only TestEngine
            // from the copied test assembly is expected.
            File.WriteAllText(Path.Combine(folder, "junk.dll"), "not an assembly");

            IMusicSearchEngine engine = Assert.Single(MusicSearchEngineHelper.GetSearchEngines(folder));

            Assert.Equal(TestEngine.EngineName, engine.GetSearchEngineName());
            // Loaded from bytes, the engine's type is another copy of TestEngine: read it by reflection.
            Assert.Equal("saved", engine.GetType().GetField("Greeting").GetValue(engine));
            // A folder that does not exist gives an empty array, not an exception.
            Assert.Empty(MusicSearchEngineHelper.GetSearchEngines(Path.Combine(tempRoot, "missing")));
        }

        [Fact]
        public void GetSearchEnginesScansTheLibrarysFolder()
        {
            // The parameterless overload scans the library's own folder, which this test expects
            // to include the assembly holding TestEngine.
            Assert.Contains(MusicSearchEngineHelper.GetSearchEngines(), e => e.GetSearchEngineName() == TestEngine.EngineName);
        }

        [Fact]
        public void SavedSettingsReadBackAsTypedValues()
        {
            TreeNode root = new TreeNode("Settings");
            root.Nodes.Add(Leaf("Name", "Rock"));
            root.Nodes.Add(Leaf("Count", "42"));
            root.Nodes.Add(Leaf("Enabled", "true"));
            Assert.True(MusicSearchEngineHelper.SaveSetting("Engine", root));

            XmlDocument doc = MusicSearchEngineHelper.ReadSettingXml("Engine");
            string name = "default", missing = "default";
            int count = 0, fromNull = 7;
            bool enabled = false;
            XmlHelper.ReadString(doc, "Name", ref name);
            XmlHelper.ReadInt(doc, "Count", ref count);
            XmlHelper.ReadBoolean(doc, "Enabled", ref enabled);
            // Both the absent key here and the null document on the next line must leave the ref
            // value at its starting default, which is why missing and fromNull start with known
            // values.
            XmlHelper.ReadString(doc, "Missing", ref missing);
            XmlHelper.ReadInt(null, "Count", ref fromNull);

            Assert.Equal("Rock", name);
            Assert.Equal(42, count);
            Assert.True(enabled);
            Assert.Equal("default", missing);
            Assert.Equal(7, fromNull);
        }

        [Fact]
        public void SettingsErrorsGiveNullFalseOrFormatException()
        {
            Assert.Null(MusicSearchEngineHelper.ReadSettingXml("NoSuchEngine"));
            Directory.CreateDirectory(MusicSearchEngineHelper.SettingFolderPath);
            File.WriteAllText(Path.Combine(MusicSearchEngineHelper.SettingFolderPath, "Broken.xml"), "not xml");
            Assert.Null(MusicSearchEngineHelper.ReadSettingXml("Broken"));
            // A root whose Name is empty and that has no child nodes makes SaveSetting return
            // false rather than throw.
            Assert.False(MusicSearchEngineHelper.SaveSetting("Engine", new TreeNode("no name")));

            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<Settings><Enabled>maybe</Enabled></Settings>");
            bool enabled = false;
            // ReadBoolean does not fall back to the default for text that is not a boolean; the
            // failed parse surfaces as a FormatException.
            Assert.Throws<FormatException>(() => XmlHelper.ReadBoolean(doc, "Enabled", ref enabled));
        }

        [Fact]
        public void DownloadPercentIgnoresValuesOutsideZeroToOne()
        {
            SongInfo si = new SongInfo();
            si.DownloadPercent = 0.5;
            // The setter ignores -0.1 and later 1.5, so 0.5 remains; the endpoints 0 and 1
            // themselves are not tested.
            si.DownloadPercent = -0.1;
            Assert.Equal(0.5, si.DownloadPercent);
            si.DownloadPercent = 1.5;
            Assert.Equal(0.5, si.DownloadPercent);
        }
    }
}
