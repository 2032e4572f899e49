/*
 * Cuts resampled WAV files into random base samples and backs up the results. For total-random
 * treatment, each file in the resampled directory gets one cut per counter from 1 to the
 * per-original amount. A cut's start lies near counter/amount of the file length, shifted at
 * random, and its length comes from a range picked by the counter. The cuts go to a
 * BaseSampleManager, which writes the WAVs; outputs under 200 ms are then deleted. In every case,
 * the files in the output directory are copied to an "orig" subfolder and their paths are
 * returned. The logger is optional.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NAudio.Wave;
using LexiconAndStuff;

namespace WavOMatic
{
    public class WavIOManager
    {
        /// <summary>
        /// Replaced on each CreateBaseSamples call; AddSamplesToBaseSampleList and
        /// CalculateStartAndEndPositions dereference it, so that call must come first.
        /// </summary>
        private BaseSampleManager _wavCollectionBase;
        private Logger _logger;
        private const string CONST_ResampledPrefix = "RESAMPLED_";

        public List<string> CreateBaseSamples(string pResampledDirectory, string pDirectoryOut, int pAmount, Lexicon.TreatmentTypeEnum pInputSampleTreatmentTypeEnum)
        {
            if (_wavCollectionBase != null)
                _wavCollectionBase = null;

            WriteLogInAction("Creating base samples (" + pInputSampleTreatmentTypeEnum + ") from '" + pResampledDirectory + "'");
            _wavCollectionBase = new BaseSampleManager(pResampledDirectory, pDirectoryOut, pResampledDirectory, pResampledDirectory, pAmount, pInputSampleTreatmentTypeEnum);
            // Only total-random treatment cuts anything here; other treatments go straight to
            // backing up whatever is already in pDirectoryOut.
            if (pInputSampleTreatmentTypeEnum == Lexicon.TreatmentTypeEnum.ttTotalRandom)
            {
                // Every file is opened as a WAV, whatever its extension.
                foreach (string InPath in Directory.GetFiles(pResampledDirectory))
                {
                    CalculateStartAndEndPositions(InPath);
                }
                // The order matters: all cuts are registered first, then written, and only files
                // that exist on disk can be checked for length and deleted.
                _wavCollectionBase.BaseSampleList_ResetFileNames();
                _wavCollectionBase.CreatePhysicalBasesampleWavs();
                DeleteEmtyFiles(pDirectoryOut);
            }
            else
            {
            }
            WriteLogActionCompleted("Creating base samples");
            // The listing is taken after deletion, so removed short files are neither backed up
            // nor returned; GetFiles is not recursive, so "orig" is skipped.
            var SampleInFileArray = Directory.GetFiles(pDirectoryOut);
            WriteLogInAction("Backing up " + SampleInFileArray.Length + " base samples");
            CreateOriginalBaseSampleBackups(SampleInFileArray);
            WriteLogActionCompleted("Backing up base samples");
            List<string> SampleOutList = SampleInFileArray.ToList();

            return SampleOutList;
        }

        #region Logging

        public WavIOManager()
        {
        }

        public WavIOManager(Logger pLogger)
        {
            _logger = pLogger;
        }

        /// <summary>
        /// With the parameterless constructor the logger is null and messages are dropped.
        /// </summary>
        private void WriteLog(string pMessage)
        {
            _logger?.Add(pMessage);
        }

        private void WriteLogInAction(string pMessage)
        {
            WriteLog(pMessage + ".....");
        }

        private void WriteLogActionCompleted(string pMessage)
        {
            WriteLog(pMessage + " completed");
        }
        #endregion

        /// <summary>
        /// Erzeugt im Unterverzeichnis 'orig' Kopien der übergebenen Dateien.
        /// Die Kopien erhalten als Prefix 'orig-'.
        /// </summary>
        private void CreateOriginalBaseSampleBackups(string[] pOutFiles)
        {
            // An empty array creates no folder; the folder is taken from the first file, so every
            // file is assumed to share that directory.
            if (pOutFiles.Length != 0)
            {
                string SourceFolder = Path.GetDirectoryName(pOutFiles[0]);
                DirectoryInfo directoryInfo = Directory.CreateDirectory(Path.Combine(SourceFolder, "orig"));
                for (int i = 0; i < pOutFiles.Length; i++)
                {
                    // "kick.wav" is copied to "orig\orig-kick.wav"; File.Copy without overwrite
                    // throws if that copy already exists.
                    File.Copy(pOutFiles[i], directoryInfo.FullName + "\\orig-" + Path.GetFileName(pOutFiles[i]));
                }
            }
        }

        /// <summary>
        /// Return the TotalMillisenconds of the given Wav-File
        /// </summary>
        private double TotalMilliseconds(string pWavFile)
        {
            double ReturnValue = 0.0d;
            // A blank path returns 0 without opening a file.
            if (pWavFile.Trim().Length > 0)
            {
                using (WaveFileReader ReferenceWaveFile = new WaveFileReader(pWavFile))
                {
                    ReturnValue = ReferenceWaveFile.TotalTime.TotalMilliseconds;
                }
            }
            return ReturnValue;
        }

        /// <summary>
        /// Liefert den kürzesten eingelesenen Sample.
        /// </summary>
        private string ShortestSample(List<string> pInFileList)
        {
            string ReturnValue = string.Empty;
            // Starting at Double.MaxValue lets the first file win; ties keep the earlier file, and
            // an empty list returns an empty string.
            double MaxTime = Double.MaxValue;
            for (int i = 0; i < pInFileList.Count; i++)
            {
                using (
                    WaveFileReader TestWaveFile = new WaveFileReader(pInFileList[i])
                )
                {
                    if (TestWaveFile.TotalTime.TotalMilliseconds < MaxTime)
                    {
                        MaxTime = TestWaveFile.TotalTime.TotalMilliseconds;
                        ReturnValue = pInFileList[i];
                    }
                }
            }
            return ReturnValue;
        }


        private void DeleteEmtyFiles(string pDirectoryOut)
        {
            int Length = 0;
            string[] SampleInFileArray = Directory.GetFiles(pDirectoryOut);
            for (int i = 0; i < SampleInFileArray.Count(); i++)
            {
                // The reader is closed before the delete, so the file is not held open by it.
                using (WaveFileReader WavBaseSample = new WaveFileReader(SampleInFileArray[i]))
                {
                    // The cast truncates, so 199.9 ms counts as 199 and is deleted.
                    Length = (int)WavBaseSample.TotalTime.TotalMilliseconds;
                }
                if (Length < 200)
                {
                    try
                    {
                        File.Delete(SampleInFileArray[i]);
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
            }
        }

        public void AddSamplesToBaseSampleList()
        {
            _wavCollectionBase.AddSamplesToBaseSampleList();
        }

        /// <summary>
        /// Adds AmountOfBasesamplesPerOriginal random cuts of the given original to the base
        /// sample list, counter 1 to the amount.
        /// </summary>
        private void CalculateStartAndEndPositions(string pInPath)
        {
            // The length is read once and shared by every cut of this original.
            double TotalLength = TotalMilliseconds(pInPath);
            for (int Counter = 1; Counter <= _wavCollectionBase.AmountOfBasesamplesPerOriginal; Counter++)
            {
                Sample BaseSample = new Sample();
                BaseSample.FileName = Path.GetFileName(pInPath);
                BaseSample.FilePath = _wavCollectionBase.PathOUT;
                BaseSample.AssociatedOriginalFullFileName = pInPath;
                SetResultTimeSpanPositions(out BaseSample.StartPosition, out BaseSample.EndPosition, TotalLength, _wavCollectionBase.AmountOfBasesamplesPerOriginal, Counter, false);
                // Length is derived from the final, clamped positions.
                BaseSample.Length = BaseSample.EndPosition - BaseSample.StartPosition;
                _wavCollectionBase.AddSample(BaseSample);
            }
        }

        /// <summary>
        /// Der endgültige TimeSpan soll zu einer errechneten Position (StartPosition) im TimeStamp (pTotalLength) zufallsbasiert 
        /// an diese Position in einem bestimmten Bereich um die StartPosition eine Endposition finden.
        /// </summary>
        private void SetResultTimeSpanPositions(out int pStartPostion, out int pEndPostion, double pTotalLength, int pAmount, 
                int pCounter, bool pTreatAllEqual)
        {
            // Originals under 800 ms give the whole file, 0 to length, for every counter, so all
            // their cuts match.
            if (pTotalLength < 800)
            {
                pStartPostion = 0;
                pEndPostion = (int)pTotalLength;
            }
            else
            {
                pStartPostion = 0;
                pEndPostion = 0;
                // Both positions are redrawn until the cut spans at least 50 ms. With T = 10000, a
                // start of 9980 stays unclamped, the end is clamped to 10000 and the span is 20,
                // so the loop repeats.
                while (pEndPostion - pStartPostion < 50)
                {
                    // Counter runs from 1 to the amount, so the fraction is in (0, 1]: with amount
                    // 4 and counter 2 it is 0.5, a base of 5000 ms out of 10000.
                    double StartPosDouble = (pCounter * 1.0f) / (pAmount);
                    pStartPostion = RandomizedStartPosition(StartPosDouble, pTotalLength);
                    // A start at or past the end, possible when the fraction is near 1, is pulled
                    // back to 800 ms before the end.
                    if (pStartPostion >= pTotalLength)
                        pStartPostion = (int)(pTotalLength - 800d);

                    // The value returned is a length, added to the start.
                    int CounterBasedSampleLengthAmount = GetCounterBasedEndPosition(pCounter, (int)pTotalLength);
                    pEndPostion = pStartPostion + CounterBasedSampleLengthAmount;
                    if (pEndPostion >= pTotalLength)
                        pEndPostion = (int)pTotalLength;
                }
            }
        }

        /// <summary>
        /// Returns a cut length in ms that grows with the counter; upper bounds are exclusive.
        /// Other counters draw from 8000 up to the total length, or take the whole total length
        /// when it is below 8000.
        /// </summary>
        private int GetCounterBasedEndPosition(int pCounter, int pTotalSampleLength)
        {
            int ReturnValue = -1;
            // Each call seeds a new generator from a fresh GUID hash, so generators made in quick
            // succession do not repeat one another's draws.
            Random OwnRandom = new Random(Guid.NewGuid().GetHashCode());
            switch (pCounter)
            {
                case 1:
                    {
                        ReturnValue = OwnRandom.Next(50, 100);
                        break;
                    }
                case 2:
                    {
                        ReturnValue = OwnRandom.Next(100, 200);
                        break;
                    }
                case 3:
                    {
                        ReturnValue = OwnRandom.Next(300, 500);
                        break;
                    }
                case 4:
                    {
                        ReturnValue = OwnRandom.Next(500, 750);
                        break;
                    }
                case 5:
                    {
                        ReturnValue = OwnRandom.Next(800, 1200);
                        break;
                    }
                case 6:
                    {
                        ReturnValue = OwnRandom.Next(1000, 1200);
                        break;
                    }
                case 7:
                    {
                        ReturnValue = OwnRandom.Next(2000, 3000);
                        break;
                    }
                case 8:
                    {
                        ReturnValue = OwnRandom.Next(3000, 4000);
                        break;
                    }
                case 9:
                    {
                        ReturnValue = OwnRandom.Next(5000, 6000);
                        break;
                    }
                case 10:
                    {
                        ReturnValue = OwnRandom.Next(6000, 8000);
                        break;
                    }
                case 11:
                    {
                        ReturnValue = OwnRandom.Next(8000, 10000);
                        break;
                    }
            }
            // -1 means the counter was outside 1 to 11. With T = 20000 the draw is 8000 to 19999;
            // with T = 5000 both bounds are 5000 and Next returns 5000.
            if (ReturnValue == -1)
                ReturnValue = OwnRandom.Next(Math.Min(8000, pTotalSampleLength), pTotalSampleLength);

            return ReturnValue;
        }

        private int RandomizedStartPosition(double pStartPosDouble, double pTotalLength)
        {
            int ReturnValue = (int)(pStartPosDouble * pTotalLength);
            Random OwnRandom = new Random(Guid.NewGuid().GetHashCode());
            int[] NegPosArray = new int[] { -1, 1 };
            // The sign comes from the two-element array, and Next(25) gives 0 to 24, so the shift
            // is at most ±24 percent of the base position, not of the total.
            int NegPos = NegPosArray[OwnRandom.Next(2)];
            int RandomPercent = NegPos * OwnRandom.Next(25);
            double PercentOfTotal = RandomPercent / 100f;
            // Base 5000 with +24 gives 5000 + 0.24 × 5000 = 6200; with −24 it gives 3800.
            double BasePosition = pStartPosDouble * pTotalLength + PercentOfTotal * (pStartPosDouble * pTotalLength);
            ReturnValue = (int)BasePosition;
            return ReturnValue;
        }
    }
}
