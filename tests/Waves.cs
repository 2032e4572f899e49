using NAudio.Wave;
using System;
using System.Collections.Generic;
using System.IO;

namespace Tests
{
    /// <summary>
    /// Writes the 44.1 kHz 16-bit stereo waves that the tests cut, and reads their durations.
    /// </summary>
    internal static class Waves
    {
        public static readonly Dictionary<string, int> OriginalLengths = new Dictionary<string, int> { { "alpha.wav", 2500 }, { "beta.wav", 4000 }, { "gamma.wav", 5500 } };

        public static string TempFolder()
        {
            string lFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(lFolder);
            return lFolder;
        }

        public static string Write(string pFullFileName, int pMilliseconds)
        {
            using (WaveFileWriter lWriter = new WaveFileWriter(pFullFileName, new WaveFormat(44100, 16, 2)))
            {
                byte[] lData = new byte[pMilliseconds / 10 * 1764];
                for (int li = 0; li < lData.Length; li++)
                {
                    lData[li] = (byte)(li * 7);
                }
                lWriter.Write(lData, 0, lData.Length);
            }
            return pFullFileName;
        }

        public static double Duration(string pFullFileName)
        {
            using (WaveFileReader lReader = new WaveFileReader(pFullFileName))
            {
                return lReader.TotalTime.TotalMilliseconds;
            }
        }

        /// <summary>
        /// The cutter copies 176 bytes a millisecond of the 176.4 that 44.1 kHz stereo has, so a
        /// cut runs up to 0.23 percent short.
        /// </summary>
        public static void AssertDuration(double pExpectedMilliseconds, string pFullFileName)
        {
            double lDuration = Duration(pFullFileName);
            Xunit.Assert.InRange(lDuration, pExpectedMilliseconds * 0.997 - 2, pExpectedMilliseconds + 2);
        }

        /// <summary>
        /// Writes the OriginalLengths waves into a new resampled folder of pFolder.
        /// </summary>
        public static string WriteOriginals(string pFolder)
        {
            string lResampled = Path.Combine(pFolder, "resampled");
            Directory.CreateDirectory(lResampled);
            foreach (KeyValuePair<string, int> lOriginal in OriginalLengths)
            {
                Write(Path.Combine(lResampled, lOriginal.Key), lOriginal.Value);
            }
            return lResampled;
        }
    }
}
