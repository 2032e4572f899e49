/*
 * Drives the base-sample cutter on small generated waves, both through the built program and
 * through its managers, and checks file counts, names, durations and logs. Each test writes its
 * waves into a fresh temp folder, so no test sees another's files. Cutting five samples from each
 * of the three standard originals gives the count 15 that several tests expect. The other tests
 * cover the one-original path of BaseSampleManager, clipping, renaming and shuffling, name parsing
 * in Sample, stored settings and the buffered logger.
 */
using LexiconAndStuff;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using WavOMatic;
using Xunit;

namespace Tests
{
    public class WavOMaticTests
    {
        [Fact]
        public void Main_CutsTheResampledFolderWithTheShippedSettings()
        {
            string lFolder = Waves.TempFolder();
            Waves.WriteOriginals(lFolder);
            Directory.CreateDirectory(Path.Combine(lFolder, "out"));
            Directory.CreateDirectory(Path.Combine(lFolder, "log"));
            // Runs the built executable under mono with the temp folder as its working directory.
            // The out and log folders are created first because the test later reads the log from
            // log and expects every printed path to exist relative to that folder. MONO_IOMAP=all
            // lets mono resolve Windows-style paths and letter case.
            ProcessStartInfo lStart = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WavOMatic.exe") + "\"")
            {
                WorkingDirectory = lFolder,
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            lStart.EnvironmentVariables["MONO_IOMAP"] = "all";

            string[] lPrinted;
            using (Process lProcess = Process.Start(lStart))
            {
                // Standard output is read to the end before WaitForExit, so a full output pipe
                // cannot stall the child. Each printed line is one base sample path, and empty
                // entries are dropped.
                lPrinted = lProcess.StandardOutput.ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                lProcess.WaitForExit();
                Assert.Equal(0, lProcess.ExitCode);
            }

            Assert.Equal(15, lPrinted.Length);
            Assert.All(lPrinted, lPath => Assert.True(File.Exists(Path.Combine(lFolder, lPath))));
            // Single requires exactly one log file in the log folder.
            string lLog = File.ReadAllText(Directory.GetFiles(Path.Combine(lFolder, "log")).Single());
            Assert.Contains("Creating base samples completed", lLog);
            Assert.Contains("Closing LogFile", lLog);
        }

        [Fact]
        public void CreateBaseSamples_EqualExact_CutsEveryOriginalIntoNamedWavesWithBackups()
        {
            string lFolder = Waves.TempFolder();
            string lResampled = Waves.WriteOriginals(lFolder);
            string lOut = Path.Combine(lFolder, "out");
            Directory.CreateDirectory(lOut);
            Logger lLogger = new Logger(lFolder);

            // With ttEqualExact and 5 cuts for each of the three originals there are 15 paths, all
            // directly in out. Each name is a four-digit number and the original's name followed
            // by three numbers, and the span read back from the name must match the file's
            // duration.
            List<string> lPaths = new WavIOManager(lLogger).CreateBaseSamples(lResampled, lOut, 5, Lexicon.TreatmentTypeEnum.ttEqualExact);
            lLogger.Close();

            Assert.Equal(15, lPaths.Count);
            foreach (string lPath in lPaths)
            {
                Assert.Equal(lOut, Path.GetDirectoryName(lPath));
                Assert.Matches(@"^\d{4}_(alpha|beta|gamma)\.wav_\d+_\d+_\d+_\.wav$", Path.GetFileName(lPath));
                Sample lSample = new Sample(lPath);
                Waves.AssertDuration(lSample.EndPosition - lSample.StartPosition, lPath);
                // Each cut is also copied under out/orig with an orig- prefix, and each original
                // is copied under out/origs.
                Assert.True(File.Exists(Path.Combine(lOut, "orig", "orig-" + lSample.FileName)));
            }
            Assert.All(Waves.OriginalLengths.Keys, lName => Assert.True(File.Exists(Path.Combine(lOut, "origs", "orig-" + lName))));
            string lLog = File.ReadAllText(Directory.GetFiles(lFolder, "*.log").Single());
            Assert.Contains("Creating base samples (ttEqualExact)", lLog);
            Assert.Contains("Backing up 15 base samples", lLog);
        }

        [Fact]
        public void CreateBaseSamples_TotalRandom_KeepsTheCutsOfCounters3To5That200msLeave()
        {
            string lFolder = Waves.TempFolder();
            string lResampled = Path.Combine(lFolder, "resampled");
            Directory.CreateDirectory(lResampled);
            Waves.Write(Path.Combine(lResampled, "alpha.wav"), Waves.OriginalLengths["alpha.wav"]);
            Waves.Write(Path.Combine(lResampled, "gamma.wav"), Waves.OriginalLengths["gamma.wav"]);
            string lOut = Path.Combine(lFolder, "out");
            Directory.CreateDirectory(lOut);

            // Only alpha (2500 ms) and gamma (5500 ms) are written, and the manager is built
            // without a logger.
            List<string> lPaths = new WavIOManager().CreateBaseSamples(lResampled, lOut, 5, Lexicon.TreatmentTypeEnum.ttTotalRandom);

            // Counters 1 and 2 cut under 200 ms and are deleted; counter 3 always keeps 300 ms or more.
            List<int> lNumbers = new List<int>();
            foreach (string lPath in lPaths)
            {
                Assert.True(Waves.Duration(lPath) >= 200);
                Sample lSample = new Sample(lPath);
                // The second underscore-separated part of a cut's name is its original's file
                // name, so the end can be checked against that original's length.
                string lOriginal = Path.GetFileName(lPath).Split('_')[1];
                Assert.InRange(lSample.StartPosition, 0, lSample.EndPosition - 200);
                Assert.InRange(lSample.EndPosition, 0, Waves.OriginalLengths[lOriginal]);
                Waves.AssertDuration(lSample.EndPosition - lSample.StartPosition, lPath);
                lNumbers.Add(int.Parse(lSample.Number));
            }
            // With five cuts per original, a number modulo 5 is the counter within its original.
            // So 2 and 7 are the first kept cuts of the two originals.
            Assert.All(lNumbers, lNumber => Assert.InRange(lNumber % 5, 2, 4));
            Assert.Contains(2, lNumbers);
            Assert.Contains(7, lNumbers);

            // Counter 12 cuts up to the whole of an original shorter than 8000 ms.
            Directory.CreateDirectory(Path.Combine(lFolder, "out12"));
            // Numbering runs on across originals. With 12 cuts each, the second original's cuts
            // start at 0012, so 0014 must belong to it.
            List<string> lTwelve = new WavIOManager().CreateBaseSamples(lResampled, Path.Combine(lFolder, "out12"), 12, Lexicon.TreatmentTypeEnum.ttTotalRandom);
            Assert.Contains(lTwelve, lPath => new Sample(lPath).Number == "0014");
        }

        [Fact]
        public void Constructor_SizesTheShortestOriginalsFirstSampleAndShiftsSamplesBackInsideTheirOriginal()
        {
            string lFolder = Waves.TempFolder();
            string lResampled = Waves.WriteOriginals(lFolder);

            // The resampled folder is also passed as the third and fourth arguments. Fifteen
            // samples are expected, so each original again gets five.
            BaseSampleManager lManager = new BaseSampleManager(lResampled, Path.Combine(lFolder, "out"), lResampled, lResampled, 5, Lexicon.TreatmentTypeEnum.ttEqualRelativeWithPositions);

            Assert.Equal(15, lManager.BaseSampleList.Count);
            // One percent of the 2500 ms of alpha, the shortest original.
            Assert.StartsWith("0000_alpha.wav_", lManager.BaseSampleList[0].FileName);
            Assert.Equal(25, lManager.BaseSampleList[0].Length);
            // Each sample lies inside its original. Its span equals its length unless that length
            // exceeds the original, in which case it spans the whole original; for example, a 3000
            // ms length on the 2500 ms alpha would span 2500.
            foreach (Sample lSample in lManager.BaseSampleList)
            {
                Assert.InRange(lSample.StartPosition, 0, lSample.AssociatedOriginalSampleLength);
                Assert.InRange(lSample.EndPosition, 0, lSample.AssociatedOriginalSampleLength);
                Assert.Equal(Math.Min(lSample.Length, lSample.AssociatedOriginalSampleLength), lSample.EndPosition - lSample.StartPosition);
            }
        }

        [Fact]
        public void OneOriginalAtATime_CutsItAndReadsTheBaseSamplesBack()
        {
            string lFolder = Waves.TempFolder();
            string lOriginal = Waves.Write(Path.Combine(lFolder, "delta.wav"), 4000);
            string lOut = Path.Combine(lFolder, "out");
            Directory.CreateDirectory(lOut);

            // SetOriginalSample must come before IniTializeBaseSamples. Together they write four
            // cut files and a backup of the original under origs.
            BaseSampleManager lManager = new BaseSampleManager();
            lManager.SetOriginalSample(lOriginal, lOut, 4, Lexicon.TreatmentTypeEnum.ttEqualExact, 4000);
            lManager.IniTializeBaseSamples();

            Assert.Equal(4, Directory.GetFiles(lOut, "*.wav").Length);
            Assert.True(File.Exists(Path.Combine(lOut, "origs", "orig-delta.wav")));
            Sample lFirst = lManager.Sample(0);
            Assert.Equal(Lexicon.TreatmentTypeEnum.ttEqualExact, lFirst.Type);
            Assert.True(File.Exists(Path.Combine(lOut, lFirst.FileName)));
            // OutFullFileName joins PathOUT directly to the first sample's name without its last
            // extension, then adds _0000_ and the start, length and end. PathOUT therefore has to
            // end with a separator.
            Assert.Equal(string.Format(@"{0}{1}_0000_{2}_{3}_{4}_.wav", lManager.PathOUT, Path.GetFileNameWithoutExtension(lFirst.FileName), lFirst.StartPosition, lFirst.Length, lFirst.EndPosition), lManager.OutFullFileName(0));

            // A copy of the original is placed among the cuts, yet the reader still lists only the
            // four cuts, with the same start, end and length as when they were cut.
            File.Copy(lOriginal, Path.Combine(lOut, "delta.wav"));
            BaseSampleManager lReader = new BaseSampleManager();
            // A trailing backslash is added because the manager joins PathOUT straight onto file
            // names.
            lReader.PathOUT = lOut + @"\";
            lReader.AddSamplesToBaseSampleList();
            Assert.Equal(4, lReader.BaseSampleList.Count);
            foreach (Sample lCut in lManager.BaseSampleList)
            {
                Sample lRead = lReader.BaseSampleList.Single(lSample => lSample.FileName == lCut.FileName);
                Assert.Equal(new[] { lCut.StartPosition, lCut.EndPosition, lCut.Length }, new[] { lRead.StartPosition, lRead.EndPosition, lRead.Length });
            }

            // Only the copied original is removed, leaving exactly the four cut files at the top
            // level of out. The origs subfolder is not counted by GetFiles.
            lReader.RemoveNotYetDeleteOriginalFiles();
            Assert.False(File.Exists(Path.Combine(lOut, "delta.wav")));
            Assert.Equal(4, Directory.GetFiles(lOut).Length);
        }

        [Fact]
        public void ClipMixResultwWav_KeepsTheFirstMillisecondsOrCopiesAShorterMixWhole()
        {
            string lFolder = Waves.TempFolder();
            BaseSampleManager lManager = new BaseSampleManager();

            // A 3000 ms mix is clipped to its first 1000 ms. A 500 ms mix, shorter than the limit,
            // is copied byte for byte.
            lManager.ClipMixResultwWav(Waves.Write(Path.Combine(lFolder, "longmix.wav"), 3000), Path.Combine(lFolder, "longclip.wav"), 1000);
            lManager.ClipMixResultwWav(Waves.Write(Path.Combine(lFolder, "shortmix.wav"), 500), Path.Combine(lFolder, "shortclip.wav"), 1000);

            Waves.AssertDuration(1000, Path.Combine(lFolder, "longclip.wav"));
            Assert.Equal(File.ReadAllBytes(Path.Combine(lFolder, "shortmix.wav")), File.ReadAllBytes(Path.Combine(lFolder, "shortclip.wav")));
        }

        [Fact]
        public void Update_RenamesTheMatchingSampleInLowerCase_AndShuffleKeepsEverySample()
        {
            BaseSampleManager lManager = new BaseSampleManager();
            for (int li = 0; li < 20; li++)
            {
                lManager.AddSample(new Sample { FullFileName = string.Format(@"C:\Out\{0:D4}_Voice.wav", li) });
            }

            // The lookup matches the stored name despite different letter case. The new name is
            // stored lower-cased, and only the matched sample is flagged Affected.
            lManager.Update(@"c:\out\0003_VOICE.WAV", @"D:\New\Renamed.WAV");

            Assert.Equal(@"d:\new\renamed.wav", lManager.Sample(3).FullFileName);
            Assert.True(lManager.Sample(3).Affected);
            Assert.Single(lManager.BaseSampleList, lSample => lSample.Affected);
            List<Sample> lBefore = lManager.BaseSampleList.ToList();
            lManager.ShuffleBaseSampleList();
            // Comparing the two sorted lists shows that the shuffle keeps the same samples,
            // without checking their order.
            Assert.Equal(lBefore.OrderBy(lSample => lSample.FullFileName), lManager.BaseSampleList.OrderBy(lSample => lSample.FullFileName));
        }

        [Fact]
        public void Sample_ReadsAnOriginalsHeaderOrABaseSamplesName()
        {
            string lFolder = Waves.TempFolder();

            // A plain wave name is read from its header, which gives its length in ms. The base
            // sample file is never written, so its values come from its name alone: for example
            // 0251, start 17416, end 17554 and length 138 (17554 - 17416). Parts that are not
            // numbers read as zero.
            Assert.Equal(1500, new Sample(Waves.Write(Path.Combine(lFolder, "voice.wav"), 1500)).Length);

            Sample lBase = new Sample(Path.Combine(lFolder, "0251_voice.wav_17416_17554_138_.wav"));
            Assert.Equal("0251", lBase.Number);
            Assert.Equal(new[] { 17416, 17554, 138 }, new[] { lBase.StartPosition, lBase.EndPosition, lBase.Length });

            Sample lMalformed = new Sample(Path.Combine(lFolder, "0007_voice.wav_start_end_len_.wav"));
            Assert.Equal(new[] { 0, 0, 0 }, new[] { lMalformed.StartPosition, lMalformed.EndPosition, lMalformed.Length });
        }

        [Fact]
        public void ConfigManager_GetsWhatSetValueSaved_AndEmptyForAMissingKey()
        {
            // Each step uses a new ConfigManager, so the second value must be saved and read back
            // by another instance. A missing key gives an empty string.
            new ConfigManager().SetValue("TestKey", "first");
            new ConfigManager().SetValue("TestKey", "second");

            Assert.Equal("second", new ConfigManager().GetValue("TestKey"));
            Assert.Equal(string.Empty, new ConfigManager().GetValue("NoSuchKey"));
        }

        [Fact]
        public void Logger_KeepsLinesBackUntilFlushOrClose()
        {
            string lFolder = Waves.TempFolder();
            // Right after it is created, the log file already holds exactly one line. Lines added
            // later stay buffered until Flush or Close.
            Logger lLogger = new Logger(lFolder);
            string lLogFile = Directory.GetFiles(lFolder).Single();

            lLogger.Add("first step");
            Assert.Single(File.ReadAllLines(lLogFile));
            lLogger.Flush();
            Assert.Contains("first step", File.ReadAllText(lLogFile));
            lLogger.Add("second step");
            Assert.DoesNotContain("second step", File.ReadAllText(lLogFile));
            lLogger.Close();

            Assert.Contains("second step", File.ReadAllText(lLogFile));
            Assert.Contains("Closing LogFile", File.ReadAllText(lLogFile));

            // A percentage line that takes the buffer to 1000 gets written with the next line.
            for (int li = 0; li < 999; li++)
            {
                lLogger.Add("line " + li);
            }
            lLogger.Add("at 1000", 50);
            lLogger.Add("past 1000");
            // No Flush or Close follows, so finding this line shows that the write was triggered
            // by the buffer size alone.
            Assert.Contains("past 1000", File.ReadAllText(lLogFile));
        }
    }
}
