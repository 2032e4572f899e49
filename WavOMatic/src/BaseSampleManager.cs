/*
 * Turns a set of source WAV files into many shorter base sample WAVs cut from them. Either the
 * directory constructor, or SetOriginalSample followed by IniTializeBaseSamples for a single file,
 * loads the originals as Sample objects, measures their lengths in milliseconds and flags one as
 * the shortest. CreateBaseSampleObjects then backs up the originals and plans the base samples in
 * _baseSampleList: length, slot, start and end in ms, and output name.
 * CreatePhysicalBasesampleWavs then copies each planned millisecond range of its original into a
 * new file under PathOUT. The steps share the two lists and the statistic properties, so they must
 * run in that order. Other public members rename, list, shuffle, clip or delete files afterwards.
 */
using LexiconAndStuff;
using NAudio.Wave;
using System;
using System.Collections.Generic;
using System.IO;

namespace WavOMatic
{
    public partial class BaseSampleManager
    {
        /// <summary>
        /// Originals loaded from the input folder, each with Length in whole milliseconds;
        /// BaseSampleList_Fill removes the shortest from it once that one's base samples are
        /// planned.
        /// </summary>
        private List<Sample> _resampledOriginalsList;
        private List<Sample> _baseSampleList;
        /// <summary>
        /// Copy of each base sample's FullFileName, rebuilt by FillFullFileNameList at the end of
        /// CreateBaseSampleObjects; it does not follow later calls to Update or
        /// ShuffleBaseSampleList.
        /// </summary>
        public List<string> FullFileNameList;

        public string FilePath { get; set; }
        public string FileName { get; set; }
        public string PathIN { get; private set; }

        public string PathOUT { get; set; }


        public List<Sample> BaseSampleList
        {
            get { return _baseSampleList; }
            set { this._baseSampleList = value; }
        }

        /// <summary>
        /// Builds a new list from the current base samples on every read, so unlike
        /// FullFileNameList it reflects Update and ShuffleBaseSampleList.
        /// </summary>
        public List<string> BaseSampleFullFileNameList
        {
            get
            {
                List<string> lFileList = new List<string>();
                Sample lWav = null;
                for (int li = 0; li < _baseSampleList.Count; li++)
                {
                    lWav = _baseSampleList[li];
                    lFileList.Add(lWav.FullFileName);
                }
                return lFileList;
            }
        }

        /// <summary>
        /// Backup folder, the origs folder under PathOUT, where CreateOriginalBaseSampleBackups
        /// copies each original with an orig- prefix.
        /// </summary>
        public string PathOriginalsCopy { get; set; }

        public string PathOriginalsResampled { get; private set; }

        /// <summary>
        /// How many base samples each original yields, and also the number of slots an original is
        /// split into when start positions are chosen.
        /// </summary>
        public int AmountOfBasesamplesPerOriginal { get; set; }

        /// <summary>
        /// Statistics over the originals, in milliseconds, set by AnalyseResampledOriginalsList.
        /// </summary>
        public double TotalSampleLengthOriginal { get; set; }

        public double AverageSampleLengthOriginal { get; set; }

        public double ShortestSampleLengthOriginal { get; set; }

        public double LongestSampleLengthOriginal { get; set; }

        /// <summary>
        /// The same statistics over the planned base sample lengths, set by BaseSampleList_Analyse.
        /// </summary>
        public double TotalSampleLength { get; set; }

        public double AverageSampleLength { get; set; }

        public double ShortestSampleLength { get; set; }

        public double LongestSampleLength { get; set; }

        public Lexicon.TreatmentTypeEnum TreatmentTypeEnum { get; set; }

        public int SampleAmountPerOriginalWav { get; set; }

        /// <summary>
        /// Leaves the paths unset; callers then use SetOriginalSample and IniTializeBaseSamples, or
        /// fill the list with AddSample.
        /// </summary>
        public BaseSampleManager()
        {
            _baseSampleList = new List<Sample>();
        }

        /// <summary>
        /// Runs the whole job on construction: every file in pResampledDirectory becomes an
        /// original, and by return the base sample WAVs are written, so any file or format error
        /// surfaces here as an exception.
        /// </summary>
        public BaseSampleManager(string pDirectoryIn, string pWorkDirectory, string pOriginalsDirectory, string pResampledDirectory, int pAmount, Lexicon.TreatmentTypeEnum pInputSampleTreatmentTypeEnum)
        {
            // Paths keep a trailing backslash because file names are appended to them by plain
            // concatenation throughout.
            PathIN = pDirectoryIn + @"\";
            PathOUT = pWorkDirectory + @"\";
            PathOriginalsCopy = PathOUT + @"origs\";
            PathOriginalsResampled = pResampledDirectory + @"\";
            AmountOfBasesamplesPerOriginal = pAmount;

            TreatmentTypeEnum = pInputSampleTreatmentTypeEnum;

            _resampledOriginalsList = new List<Sample>();
            // Reads every file in the folder, not only .wav; each goes through the Sample
            // constructor, which opens it as a WAV when its name has no underscore.
            FillResampledOriginalsList(Directory.GetFiles(pResampledDirectory));
            // Must run before CreateBaseSampleObjects, which relies on the IsShortestOriginal flag
            // set here.
            AnalyseResampledOriginalsList();

            _baseSampleList = new List<Sample>();

            // Plans first, because the physical copy needs each sample's start and end positions
            // and its final file name.
            CreateBaseSampleObjects();
            CreatePhysicalBasesampleWavs();
        }

        private void FillResampledOriginalsList(string[] pInFiles)
        {
            for (int li = 0; li < pInFiles.Length; li++)
            {
                Sample lWav = new Sample(pInFiles[li]);
                _resampledOriginalsList.Add(lWav);
            }
        }

        /// <summary>
        /// Writes one WAV per planned base sample, in the original's format, holding the bytes
        /// between its StartPosition and EndPosition (milliseconds) in the original it came from.
        /// </summary>
        internal void CreatePhysicalBasesampleWavs()
        {

            for (int li = 0; li < _baseSampleList.Count; li++)
            {
                using (WaveFileReader lReader = new WaveFileReader(_baseSampleList[li].AssociatedOriginalFullFileName))
                {
                    // The writer is created before the range checks, so a sample that fails them
                    // still leaves a file with a header and no audio.
                    using (WaveFileWriter lWriter = new WaveFileWriter(_baseSampleList[li].FullFileName, lReader.WaveFormat))
                    {
                        // Integer division drops the fraction: 44.1 kHz 16-bit stereo has 176400
                        // bytes per second, giving 176, so 10000 ms maps to byte 1760000 instead
                        // of 1764000.
                        int lBytesPerMillisecond = lReader.WaveFormat.AverageBytesPerSecond / 1000;

                        long lLongStartPosition = _baseSampleList[li].StartPosition * lBytesPerMillisecond;
                        long lLongEndPosition = _baseSampleList[li].EndPosition * lBytesPerMillisecond;
                        // Samples whose start offset is outside 0 to int.MaxValue, or whose end
                        // offset is not above zero, are skipped and nothing is copied for them.
                        if (lLongStartPosition <= int.MaxValue && lLongStartPosition >= 0)
                        {
                            if (lLongEndPosition <= int.MaxValue && lLongEndPosition > 0)
                            {
                                int lStartPosition = _baseSampleList[li].StartPosition * lBytesPerMillisecond;
                                // Rounds down to a multiple of BlockAlign so the copy starts and
                                // ends on a whole frame; with BlockAlign 4 a byte offset of 1003
                                // becomes 1000.
                                lStartPosition = lStartPosition - (lStartPosition % lReader.WaveFormat.BlockAlign);

                                int lEndPosition = _baseSampleList[li].EndPosition * lBytesPerMillisecond;
                                lEndPosition = lEndPosition - (lEndPosition % lReader.WaveFormat.BlockAlign);

                                CreatePhysicalBasesampleWav(lReader, lWriter, lStartPosition, lEndPosition);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the first pResultOutputLength milliseconds of the mix file into the result file
        /// in the same format, reusing the byte copy used for base samples.
        /// </summary>
        public void ClipMixResultwWav(string pMixerEndMixBeforeClippingFileName, string pMixerEndResultFileName, int pResultOutputLength)
        {

            using (WaveFileReader lReader = new WaveFileReader(pMixerEndMixBeforeClippingFileName))
            {
                using (WaveFileWriter lWriter = new WaveFileWriter(pMixerEndResultFileName, lReader.WaveFormat))
                {
                    int lBytesPerMillisecond = lReader.WaveFormat.AverageBytesPerSecond / 1000;

                    int lStartPosition = 0;
                    // Offset 0 is already a multiple of BlockAlign, so this leaves it at 0.
                    lStartPosition = lStartPosition - (lStartPosition % lReader.WaveFormat.BlockAlign);

                    // A length longer than the mix copies just to its end, since the copy loop
                    // stops when a read returns no bytes.
                    int lEndPosition = pResultOutputLength * lBytesPerMillisecond;
                    lEndPosition = lEndPosition - (lEndPosition % lReader.WaveFormat.BlockAlign);

                    CreatePhysicalBasesampleWav(lReader, lWriter, lStartPosition, lEndPosition);
                }
            }
        }

        /// <summary>
        /// Copies bytes from pStartPosition up to pEndPosition in 1024-byte chunks; positions are
        /// byte offsets into the reader's audio data and should already be BlockAlign multiples. If
        /// pEndPosition is not above pStartPosition nothing is written.
        /// </summary>
        private void CreatePhysicalBasesampleWav(WaveFileReader pFileReader, WaveFileWriter pFileWriter, int pStartPosition, int pEndPosition)
        {
            pFileReader.Position = pStartPosition;
            byte[] lBuffer = new byte[1024];
            while (pFileReader.Position < pEndPosition)
            {
                int lBytesRequired = (int)(pEndPosition - pFileReader.Position);
                if (lBytesRequired > 0)
                {

                    // The last chunk is cut to the remaining count so the copy never passes
                    // pEndPosition; e.g. 2500 bytes go as 1024, 1024 and 452.
                    int lBytesToRead = Math.Min(lBytesRequired, lBuffer.Length);
                    int lBytesRead = pFileReader.Read(lBuffer, 0, lBytesToRead);
                    if (lBytesRead > 0)
                    {
                        pFileWriter.Write(lBuffer, 0, lBytesRead);
                    }
                    else
                    {
                        // A read of zero bytes means the data ended early; leaving here keeps the
                        // loop from repeating at the same position.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Opens each original to take its duration in milliseconds for shortest, longest and
        /// total, then flags an original whose Length matches the shortest. With no originals, the
        /// shortest stays Double.MaxValue and the average is 0/0, which is NaN.
        /// </summary>
        private void AnalyseResampledOriginalsList()
        {
            ShortestSampleLengthOriginal = Double.MaxValue;
            LongestSampleLengthOriginal = 0;
            TotalSampleLengthOriginal = 0;
            AverageSampleLengthOriginal = 0;


            for (int li = 0; li < _resampledOriginalsList.Count; li++)
            {
                using (WaveFileReader lWave = new WaveFileReader(_resampledOriginalsList[li].FullFileName))
                {
                    if (lWave.TotalTime.TotalMilliseconds < ShortestSampleLengthOriginal)
                    {
                        ShortestSampleLengthOriginal = lWave.TotalTime.TotalMilliseconds;
                    }
                    if (lWave.TotalTime.TotalMilliseconds > LongestSampleLengthOriginal)
                    {
                        LongestSampleLengthOriginal = lWave.TotalTime.TotalMilliseconds;
                    }
                    TotalSampleLengthOriginal = TotalSampleLengthOriginal + lWave.TotalTime.TotalMilliseconds;
                }

            }
            AverageSampleLengthOriginal = TotalSampleLengthOriginal / _resampledOriginalsList.Count;

            for (int li = 0; li < _resampledOriginalsList.Count; li++)
            {
                // Only the first match is flagged, so when several originals share the shortest
                // length the later ones stay unflagged.
                if (_resampledOriginalsList[li].Length == ShortestSampleLengthOriginal)
                {
                    _resampledOriginalsList[li].IsShortestOriginal = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Processes the single file stored by SetOriginalSample, which must be called first: that
        /// file becomes the only original, then its base samples are planned and written.
        /// </summary>
        public void IniTializeBaseSamples()
        {
            CreateFirstBaseSample();
            CreateRemainingSamples();
        }

        /// <summary>
        /// Adds a Sample for each base sample wave in PathOUT; originals (names without an
        /// underscore) are left out.
        /// </summary>
        public void AddSamplesToBaseSampleList()
        {
            // Only .wav names containing an underscore match, and the Sample constructor parses
            // each name back into positions and length.
            string[] lOutFiles = Directory.GetFiles(PathOUT.Replace('\\', Path.DirectorySeparatorChar), "*_*.wav");
            for (int li = 0; li < lOutFiles.Length; li++)
            {
                AddSample(new Sample(lOutFiles[li]));
            }
        }

        /// <summary>
        /// The order is fixed: positions need the lengths and slot indices from
        /// BaseSampleList_Fill, and BaseSampleList_ResetFileNames needs the positions because it
        /// writes them into the names.
        /// </summary>
        private void CreateBaseSampleObjects()
        {
            // Backs up the originals while all are still in _resampledOriginalsList, before
            // BaseSampleList_Fill removes the shortest from it.
            CreateOriginalBaseSampleBackups();
            BaseSampleList_Clear();


            BaseSampleList_Fill();
            BaseSampleList_SetSampleCommonProperties();


            BaseSampleList_Analyse();
            BaseSampleList_CalculateStartAndEndPositions();
            BaseSampleList_ResetFileNames();

            FillFullFileNameList();
        }

        /// <summary>
        /// Creates the list on first use and replaces its contents afterwards, so repeated calls do
        /// not accumulate names.
        /// </summary>
        private void FillFullFileNameList()
        {
            if (FullFileNameList == null)
            {
                FullFileNameList = new List<string>();
            }
            FullFileNameList.Clear();

            for (int li = 0; li < _baseSampleList.Count; li++)
            {
                Sample lsample = _baseSampleList[li];
                FullFileNameList.Add(lsample.FullFileName);
            }
        }

        /// <summary>
        /// Plans AmountOfBasesamplesPerOriginal base samples for every original, shortest first;
        /// each gets a length from SetBaseSampleLength and a slot index from a shuffled integer
        /// list that is indexed up to AmountOfBasesamplesPerOriginal - 1. For ttTotalRandom nothing
        /// is added and the list stays empty.
        /// </summary>
        private void BaseSampleList_Fill()
        {
            List<int> lIntList = null;

            if (TreatmentTypeEnum != Lexicon.TreatmentTypeEnum.ttTotalRandom)
            {
                lIntList = Randomizer.CreateAndShuffleIntegerList(AmountOfBasesamplesPerOriginal);

                // Null when no original carries the flag, in which case the FullFileName read
                // below throws.
                Sample lShortestOriginalInputSample = ShortestOriginalSample();
                Sample lFirstSample = new Sample();
                lFirstSample.FileName = new FileInfo(lShortestOriginalInputSample.FullFileName).Name;
                lFirstSample.FullFileName = PathOUT + lShortestOriginalInputSample.FileName;
                lFirstSample.AssociatedOriginalFullFileName = PathOriginalsResampled + lShortestOriginalInputSample.FileName;

                // The first base sample of the shortest original takes its length from
                // ShortestBaseSampleLengthDeviationPercentage and its slot from lIntList[0].
                lFirstSample.Length = SetBaseSampleLength(true, lShortestOriginalInputSample, -1, AmountOfBasesamplesPerOriginal);
                lFirstSample.StartPositionIndex = lIntList[0];
                lFirstSample.AssociatedOriginalSampleLength = lShortestOriginalInputSample.Length;
                _baseSampleList.Add(lFirstSample);

                //base samples
                int lInc = 0;
                // The other AmountOfBasesamplesPerOriginal - 1 samples use counters from 0 and
                // slots from lIntList[1]; with 8 per original that is counters 0 to 6 and slots 1
                // to 7.
                while (lInc < AmountOfBasesamplesPerOriginal - 1)
                {
                    Sample lBaseSample = new Sample();
                    lBaseSample.FileName = new FileInfo(lShortestOriginalInputSample.FullFileName).Name;
                    lBaseSample.FullFileName = PathOUT + lBaseSample.FileName;
                    lBaseSample.AssociatedOriginalFullFileName = PathOriginalsResampled + lShortestOriginalInputSample.FileName;

                    lBaseSample.Length = SetBaseSampleLength(false, lShortestOriginalInputSample, lInc, AmountOfBasesamplesPerOriginal);
                    lBaseSample.StartPositionIndex = lIntList[lInc + 1];
                    lBaseSample.AssociatedOriginalSampleLength = lShortestOriginalInputSample.Length;
                    _baseSampleList.Add(lBaseSample);

                    lInc++;
                }

                // Taken out so the loop below does not plan the shortest original a second time.
                _resampledOriginalsList.Remove(lShortestOriginalInputSample);


                lInc = 0;
                for (int li = 0; li < _resampledOriginalsList.Count; li++)
                {

                    // A fresh shuffle for each original, so each has its own slot order; here the
                    // counters run from 0 to AmountOfBasesamplesPerOriginal - 1.
                    lIntList = Randomizer.CreateAndShuffleIntegerList(AmountOfBasesamplesPerOriginal);
                    Sample lInputSample = _resampledOriginalsList[li];

                    while (lInc < AmountOfBasesamplesPerOriginal)
                    {
                        Sample lBaseSample = new Sample();
                        lBaseSample.FileName = new FileInfo(lInputSample.FullFileName).Name;
                        lBaseSample.FullFileName = PathOUT + lBaseSample.FileName;
                        lBaseSample.AssociatedOriginalFullFileName = PathOriginalsResampled + lBaseSample.FileName;


                        lBaseSample.Length = SetBaseSampleLength(false, lInputSample, lInc, AmountOfBasesamplesPerOriginal);
                        lBaseSample.StartPositionIndex = lIntList[lInc];
                        lBaseSample.AssociatedOriginalSampleLength = lInputSample.Length;

                        _baseSampleList.Add(lBaseSample);

                        lInc++;
                    }

                    // lInc is declared outside this loop, so it must be reset before the next
                    // original.
                    lInc = 0;
                }                
            }

        }

        /// <summary>
        /// Renames each base sample to index_name_start_end_length_.wav, e.g.
        /// 0003_kick.wav_1200_1700_500_.wav, which the Sample constructor splits back into Number,
        /// StartPosition, EndPosition and Length. An underscore inside the name part shifts those
        /// fields.
        /// </summary>
        internal void BaseSampleList_ResetFileNames()
        {
            for (int li = 0; li < _baseSampleList.Count; li++)
            {
                Sample lSample = _baseSampleList[li];
                string lTmpFileName = lSample.FileName;
                // Names over 24 characters keep their first 20 characters followed by ETC.res.wav.
                if (lTmpFileName.Length > 24)
                {
                    lTmpFileName = lTmpFileName.Remove(20);
                    lTmpFileName += "ETC" + ".res.wav";
                }
                lSample.FileName = string.Format("{0}_{1}_{2}_{3}_{4}_.wav", li.ToString("D4"), lTmpFileName, lSample.StartPosition, lSample.EndPosition, lSample.Length);
                // FilePath was set to PathOUT by BaseSampleList_SetSampleCommonProperties, so the
                // new path points into the output folder.
                lSample.FullFileName = lSample.FilePath + lSample.FileName;

            }
        }

        /// <summary>
        /// Same statistics as for the originals, computed over the planned Length values; the loop
        /// at the end reuses IsShortestOriginal to mark the first base sample with the shortest
        /// length.
        /// </summary>
        private void BaseSampleList_Analyse()
        {
            ShortestSampleLength = Double.MaxValue;
            LongestSampleLength = 0;
            TotalSampleLength = 0;
            AverageSampleLength = 0;
            for (int li = 0; li < _baseSampleList.Count; li++)
            {
                if (_baseSampleList[li].Length < ShortestSampleLength)
                {
                    ShortestSampleLength = _baseSampleList[li].Length;
                }
                if (_baseSampleList[li].Length > LongestSampleLength)
                {
                    LongestSampleLength = _baseSampleList[li].Length;
                }
                TotalSampleLength = TotalSampleLength + _baseSampleList[li].Length;
            }
            // An empty list, as after ttTotalRandom, gives 0/0 and so NaN.
            AverageSampleLength = TotalSampleLength / _baseSampleList.Count;


            for (int li = 0; li < _baseSampleList.Count; li++)
            {
                if (_baseSampleList[li].Length == ShortestSampleLength)
                {
                    _baseSampleList[li].IsShortestOriginal = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Gives each base sample PathOUT as its folder, its list index as a four-digit Number and
        /// the manager's treatment type; every later item copies Extension from the first.
        /// </summary>
        private void BaseSampleList_SetSampleCommonProperties()
        {
            Sample lCurrentWav = null;
            for (int li = 0; li < _baseSampleList.Count; li++)
            {
                if (li == 0)
                {
                    lCurrentWav = _baseSampleList[li];
                    lCurrentWav.FilePath = PathOUT;
                    _baseSampleList[li].FullFileName = PathOUT + lCurrentWav.FileName;
                    _baseSampleList[li].Number = li.ToString("D4");
                    _baseSampleList[li].Type = this.TreatmentTypeEnum;
                }
                else
                {
                    _baseSampleList[li].FilePath = PathOUT;
                    _baseSampleList[li].Extension = lCurrentWav.Extension;
                    // Keeps the file name part and replaces the folder with PathOUT.
                    _baseSampleList[li].FullFileName = PathOUT + new FileInfo(_baseSampleList[li].FullFileName).Name;


                    _baseSampleList[li].Number = li.ToString("D4");
                    _baseSampleList[li].Type = this.TreatmentTypeEnum;
                }
            }
        }


        /// <summary>
        /// Returns the first original flagged by AnalyseResampledOriginalsList, or null if none is
        /// flagged.
        /// </summary>
        private Sample ShortestOriginalSample()
        {
            Sample lSample = null;
            for (int li = 0; li < _resampledOriginalsList.Count; li++)
            {
                Sample lwav = _resampledOriginalsList[li];
                if (lwav.IsShortestOriginal)
                {
                    lSample = lwav;
                    break;
                }
            }
            return lSample;
        }

        /// <summary>
        /// The initial value is overwritten on both branches: the first sample of the shortest
        /// original uses the share-of-length rule, every other call uses the counter-based rule.
        /// </summary>
        private int SetBaseSampleLength(bool pIsFirstSample, Sample pOriginalInputSample, int pCounter, int pAmountOfBasesamplesPerOriginal)
        {
            int lBaseSampleLength = pOriginalInputSample.Length;
            if (pIsFirstSample)
            {
                lBaseSampleLength = ShortestBaseSampleLengthDeviationPercentage(pOriginalInputSample.Length);
            }
            else
            {
                lBaseSampleLength = RemainingBaseSampleLengthDeviationPercentage(pOriginalInputSample.Length, pCounter, pAmountOfBasesamplesPerOriginal);
            }
            return lBaseSampleLength;
        }

        /// <summary>
        /// Draws a random length from a range. While pCounter / pAmountOfBasesamplesPerOriginal is
        /// below 0.85, the range is ±30% around a fixed target from MaxLengthByIndex, and pLength
        /// is ignored. After that it runs from pLength minus DeviationByLength percent up to
        /// pLength. E.g. counter 3 of 10 gives target 1000 and range 700 to 1300; counter 9 of 10
        /// with a 12000 ms original gives 7200 to 12000.
        /// </summary>
        private int RemainingBaseSampleLengthDeviationPercentage(int pLength, int pCounter, int pAmountOfBasesamplesPerOriginal)
        {
            int lReturnValue = pLength;
            int lCalculatedLength = pLength;
            int lStartLength = pLength;
            int lEndLength = pLength;
            int lDeviation = 30; // percent

            bool lMaxLengthByIndex = MaxLengthByIndex(pCounter, pAmountOfBasesamplesPerOriginal, ref lCalculatedLength);
            if (lMaxLengthByIndex)
            {
                lReturnValue = lCalculatedLength;
                lStartLength = lReturnValue - (lDeviation * lReturnValue / 100);
                lEndLength = lReturnValue + (lDeviation * lReturnValue / 100);
            }
            else
            {
                lDeviation = DeviationByLength(pLength);
                lStartLength = lReturnValue - (lDeviation * lReturnValue / 100);
                lEndLength = lReturnValue;
            }

            // Any result above 30000 ms is replaced by a fresh draw between 20000 and 30000.
            lReturnValue = Randomizer.IntValue(lStartLength, lEndLength);
            if (lReturnValue > 30000)
            {
                lReturnValue = Randomizer.IntValue(20000, 30000);
            }
            return lReturnValue;
        }

        /// <summary>
        /// Maps an original's length in ms to a percentage that grows with length, e.g. 12000 gives
        /// 40 and 150000 gives 98; lengths below -1 fall through to the initial 1.
        /// </summary>
        private int DeviationByLength(int pLength)
        {
            int lReturnValue = 1;

            if (pLength >= -1 && pLength < 1000)
            {
                lReturnValue = 1;
            }
            else if (pLength >= 1000 && pLength < 2000)
            {
                lReturnValue = 5;
            }
            else if (pLength >= 2000 && pLength < 4000)
            {
                lReturnValue = 10;
            }
            else if (pLength >= 4000 && pLength < 10000)
            {
                lReturnValue = 20;
            }
            else if (pLength >= 10000 && pLength < 20000)
            {
                lReturnValue = 40;
            }
            else if (pLength >= 20000 && pLength < 30000)
            {
                lReturnValue = 50;
            }
            else if (pLength >= 30000 && pLength < 40000)
            {
                lReturnValue = 75;
            }
            else if (pLength >= 40000 && pLength < 50000)
            {
                lReturnValue = 80;
            }
            else if (pLength >= 50000 && pLength < 60000)
            {
                lReturnValue = 90;
            }
            else if (pLength >= 60000 && pLength < 100000)
            {
                lReturnValue = 95;
            }
            else if (pLength >= 100000)
            {
                lReturnValue = 98;
            }
            return lReturnValue;
        }

        /// <summary>
        /// Sets pCalculatedLength to a target length in ms chosen by the counter's fraction of the
        /// total: below 0.2 gives 500, then 1000, 2000, random 3000-4000, random 4000-6500 and
        /// random 6000-8000 up to 0.85. From 0.85 on it returns false and leaves pCalculatedLength
        /// unchanged. With 10 per original, counters 0 and 1 get 500, counter 8 gets 6000-8000 and
        /// counter 9 returns false.
        /// </summary>
        private bool MaxLengthByIndex(int pCounter, int pAmountOfBasesamplesPerOriginal, ref int pCalculatedLength)
        {
            bool lReturnValue = false;

            // The casts avoid integer division, which would give 0 for every counter below the
            // total.
            double lPercentage = (double)pCounter / (double)pAmountOfBasesamplesPerOriginal;
            if (lPercentage < 0.2)
            {
                pCalculatedLength = 500;
                lReturnValue = true;
            }
            else if (lPercentage >= 0.2 && lPercentage < 0.4)
            {
                pCalculatedLength = 1000;
                lReturnValue = true;
            }
            else if (lPercentage >= 0.4 && lPercentage < 0.6)
            {
                pCalculatedLength = 2000;
                lReturnValue = true;
            }
            else if (lPercentage >= 0.6 && lPercentage < 0.7)
            {
                pCalculatedLength = Randomizer.IntValue(3000, 4000);
                lReturnValue = true;
            }
            else if (lPercentage >= 0.7 && lPercentage < 0.8)
            {
                pCalculatedLength = Randomizer.IntValue(4000, 6500);
                lReturnValue = true;
            }
            else if (lPercentage >= 0.8 && lPercentage < 0.85)
            {
                pCalculatedLength = Randomizer.IntValue(6000, 8000);
                lReturnValue = true;
            }

            return lReturnValue;
        }

        /// <summary>
        /// Takes a share of the shortest original's length that grows with it: 1% below 3000 ms,
        /// 25% below 6000, 55% below 10000, otherwise 75%. E.g. 8000 gives 4400 and 20000 gives
        /// 15000; 50000 would give 37500, which is over 30000, so a random value from 20000 to
        /// 30000 is drawn instead.
        /// </summary>
        private int ShortestBaseSampleLengthDeviationPercentage(int pSampleLength)
        {
            int lReturnValue = pSampleLength;
            int lPercentage = 100;
            if (pSampleLength >= -1 && pSampleLength < 3000)
            {
                lPercentage = 1;
            }
            else if (pSampleLength >= 3000 && pSampleLength < 6000)
            {
                lPercentage = 25;
            }
            else if (pSampleLength >= 6000 && pSampleLength < 10000)
            {
                lPercentage = 55;
            }
            else
            {
                lPercentage = 75;
            }
            lReturnValue = (int)(((float)lPercentage / 100) * pSampleLength);

            if (lReturnValue > 30000)
            {
                lReturnValue = Randomizer.IntValue(20000, 30000);
            }
            return lReturnValue;
        }

        /// <summary>
        /// Same lookup as ShortestOriginalSample: the first flagged original, or null.
        /// </summary>
        private Sample ShortestSampleOriginalInputSampleList()
        {
            Sample lRetVal = null;
            for (int li = 0; li < _resampledOriginalsList.Count; li++)
            {
                if (_resampledOriginalsList[li].IsShortestOriginal)
                {
                    lRetVal = _resampledOriginalsList[li];
                    break;
                }
            }
            return lRetVal;
        }

        /// <summary>
        /// Places each base sample inside its original. The original is split into
        /// AmountOfBasesamplesPerOriginal slots, and the start is drawn within a third of a slot
        /// either side of the slot's start point. A sample that would run past the original's end
        /// is moved back, and a start below 0 is raised to 0.
        /// </summary>
        private void BaseSampleList_CalculateStartAndEndPositions()
        {

            for (int li = 0; li < _baseSampleList.Count; li++)
            {
                Sample lSample = this._baseSampleList[li];
                // Both operands are int, so the division truncates before the double conversion:
                // 10001 ms over 8 slots gives 1250. A zero AmountOfBasesamplesPerOriginal throws
                // DivideByZeroException.
                double lSlotWidth = lSample.AssociatedOriginalSampleLength / this.AmountOfBasesamplesPerOriginal;

                double lCenter = lSample.StartPositionIndex * lSlotWidth;
                // With width 1250 and slot 5, lCenter is 6250 and the bounds passed are about
                // 5833.3 and 6666.7.
                lSample.StartPosition = Randomizer.BaseSampleStartPoint(lCenter - lSlotWidth / 3, lCenter + lSlotWidth / 3);

                lSample.EndPosition = lSample.StartPosition + lSample.Length;
                // E.g. original 10000, start 6000 and Length 5000 give end 11000; the 1000
                // overshoot moves the start to 5000 and the end to 10000, keeping the length.
                if (lSample.EndPosition > lSample.AssociatedOriginalSampleLength)
                {
                    int lDiff = lSample.EndPosition - lSample.AssociatedOriginalSampleLength;
                    lSample.EndPosition = lSample.AssociatedOriginalSampleLength;
                    lSample.StartPosition = lSample.StartPosition - lDiff;
                }
                // Slot 0 passes a negative lower bound, and a Length longer than the original
                // pushes the start below 0 in the step above; either way the start becomes 0, and
                // in the second case the range is shorter than Length.
                if (lSample.StartPosition < 0)
                {
                    lSample.StartPosition = 0;
                }
            }
        }

        /// <summary>
        /// Reads the original set by SetOriginalSample as the only, and so the shortest, original.
        /// </summary>
        private void CreateFirstBaseSample()
        {
            PathOriginalsCopy = PathOUT + @"origs\";
            // The original's own folder becomes the resampled folder, so base samples are cut from
            // FilePath itself.
            PathOriginalsResampled = Path.GetDirectoryName(FilePath) + @"\";
            _resampledOriginalsList = new List<Sample>();
            FillResampledOriginalsList(new string[] { FilePath });
            AnalyseResampledOriginalsList();
        }

        /// <summary>
        /// The same plan-then-write pair that the directory constructor runs.
        /// </summary>
        private void CreateRemainingSamples()
        {
            CreateBaseSampleObjects();
            CreatePhysicalBasesampleWavs();
        }

        /// <summary>
        /// Only stores the input file, output folder, count and treatment type for a later
        /// IniTializeBaseSamples call.
        /// </summary>
        public void SetOriginalSample(string pInPath, string pDirectoryOut, int pAmount, Lexicon.TreatmentTypeEnum pTreatmentTypeEnum, double pTotalMilliseconds)
        {
            this.FilePath = pInPath;
            this.FileName = Path.GetFileName(this.FilePath);
            this.PathOUT = pDirectoryOut + @"\";
            this.AmountOfBasesamplesPerOriginal = pAmount;
            this.TreatmentTypeEnum = pTreatmentTypeEnum;
        }

        /// <summary>
        /// Appends without checks; positions and names are whatever the given Sample carries.
        /// </summary>
        public void AddSample(Sample pBaseSampleWav)
        {
            _baseSampleList.Add(pBaseSampleWav);
        }

        /// <summary>
        /// An index outside the list throws ArgumentOutOfRangeException, as List indexing does.
        /// </summary>
        public Sample Sample(int pIndex)
        {
            Sample lWav = _baseSampleList[pIndex];
            return lWav;
        }

        /// <summary>
        /// Builds a path in PathOUT from the sample's name without extension, then the given index,
        /// StartPosition, Length and EndPosition; this is not the start, end, length order that the
        /// Sample constructor reads.
        /// </summary>
        public string OutFullFileName(int pindex)
        {
            Sample lWav = this.Sample(pindex);
            string lName = Path.GetFileNameWithoutExtension(lWav.FileName);
            lName = string.Format(@"{0}{1}_{2}_{3}_{4}_{5}_.wav", PathOUT, lName, pindex.ToString("D4"), lWav.StartPosition, lWav.Length, lWav.EndPosition);
            return lName;

        }

        /// <summary>
        /// Creates the list when it is null, then empties it; only the Sample objects are dropped,
        /// and files stay on disk.
        /// </summary>
        public void BaseSampleList_Clear()
        {
            if (_baseSampleList == null)
            {
                _baseSampleList = new List<Sample>();
            }
            _baseSampleList.Clear();
        }

        /// <summary>
        /// Compares full paths without regard to case and stores the new path in lower case; every
        /// matching entry is changed and marked Affected. Only the list changes, and no file is
        /// moved.
        /// </summary>
        public void Update(string pOldFileName, string pNewFileName)
        {
            for (int li = 0; li < _baseSampleList.Count; li++)
            {
                Sample lwav = _baseSampleList[li];
                if (lwav.FullFileName.ToLower() == pOldFileName.ToLower())
                {
                    lwav.FullFileName = pNewFileName.ToLower();
                    lwav.Affected = true;
                }
            }
        }


        /// <summary>
        /// Deletes from PathOUT the files that Sample counts as originals, names without an
        /// underscore, and keeps the base samples.
        /// </summary>
        public void RemoveNotYetDeleteOriginalFiles()
        {
            // Lists every file in PathOUT, whatever its extension, so any name without an
            // underscore is deleted.
            string[] lOutFiles = Directory.GetFiles(PathOUT.Replace('\\', Path.DirectorySeparatorChar));
            for (int li = 0; li < lOutFiles.Length; li++)
            {
                if (!Path.GetFileName(lOutFiles[li]).Contains("_"))
                {
                    File.Delete(lOutFiles[li]);
                }
            }
        }

        /// <summary>
        /// Copies each original into PathOriginalsCopy with an orig- prefix; File.Copy does not
        /// overwrite, so an existing backup of the same name makes this throw IOException.
        /// </summary>
        public void CreateOriginalBaseSampleBackups()
        {
            if (!Directory.Exists(PathOriginalsCopy))
            {
                // Mono maps backslashes only where a file is opened, so folders take the system's
                // separator.
                Directory.CreateDirectory(PathOriginalsCopy.Replace('\\', Path.DirectorySeparatorChar));
            }
            for (int li = 0; li < _resampledOriginalsList.Count; li++)
            {
                File.Copy(_resampledOriginalsList[li].FullFileName, PathOriginalsCopy + @"orig-" + _resampledOriginalsList[li].FileName);
            }
        }

        public void ShuffleBaseSampleList()
        {
            // Knuth shuffle algorithm :: courtesy of Wikipedia :)
            Random lRandom = new Random();

            for (int li = 0; li < _baseSampleList.Count; li++)
            {
                // Swaps item li with a random index from 0 to li, which leaves every order equally
                // likely; a new Random is created on each call.
                int k = lRandom.Next(li + 1);
                var value = _baseSampleList[k];

                _baseSampleList[k] = _baseSampleList[li];
                _baseSampleList[li] = value;
            }
        }
    }
}
