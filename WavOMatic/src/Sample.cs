/*
 * Holds one WAV's location and its timing in milliseconds (start, end and length within an
 * original), plus list number, flags and the original it was cut from. The path constructor
 * decides by the file name: a name without underscores is opened as a WAV to get its real
 * duration, while an underscored name is split into fields that give Number, StartPosition,
 * EndPosition and Length. The loop properties sort Length into bands, with gaps between them.
 */
using LexiconAndStuff;
using NAudio.Wave;
using System;
using System.IO;

namespace WavOMatic
{
    public class Sample
    {
        public string FullFileName;
        public string FileName;
        public string Extension;
        /// <summary>
        /// Slot index from a shuffled list; BaseSampleManager multiplies it by the slot width to
        /// place StartPosition.
        /// </summary>
        public int StartPositionIndex { get; internal set; }
        public string Number = "0000";
        public bool Affected = false;
        public int MixIndex = 0;
        public int MixPosition = 0;
        public string FilePath;
        public int StartPosition = 0;
        public int EndPosition = 0;
        public int Length = 0;
        public bool IsShortestOriginal = false;
        /// <summary>
        /// Length in ms of the original this sample is cut from; EndPosition is capped at this
        /// value.
        /// </summary>
        public int AssociatedOriginalSampleLength;

        public Lexicon.TreatmentTypeEnum Type;
        public string AssociatedOriginalFullFileName;

        /// <summary>
        /// The bands in ms are up to 500, 801-1199, 1601-2399, 3501-5999 and over 8000, so e.g. 700
        /// or 7000 matches none.
        /// </summary>
        public bool IsHalveSecondLoopOption
        {
            get
            {
                bool lReturnValue = Length <= 500;
                return lReturnValue;
            }
        }

        public bool IsOneSecondLoopOption
        {
            get
            {
                bool lReturnValue = (Length > 800 && Length < 1200);
                return lReturnValue;
            }
        }

        public bool IsTwoSecondLoopOption
        {
            get
            {
                bool lReturnValue = (Length > 1600 && Length < 2400);
                return lReturnValue;
            }
        }

        public bool IsFourSecondLoopOption
        {
            get
            {
                bool lReturnValue = (Length > 3500 && Length < 6000);
                return lReturnValue;
            }
        }

        public bool IslongLoopOption
        {
            get
            {
                bool lReturnValue = (Length > 8000);
                return lReturnValue;
            }
        }

        public Sample()
        {
        }

        public Sample(string pFileName)
        {
            this.FullFileName = pFileName;

            FileInfo lFileInfo = new FileInfo(FullFileName);
            this.FileName = lFileInfo.Name;
            this.Extension = lFileInfo.Extension;
            // Ends in a backslash to match the way BaseSampleManager appends names to folders.
            this.FilePath = lFileInfo.Directory.FullName + @"\";

            string[] lWavNameParts = FileName.Split('_');
            
            //251_50274_17416_17554_138_.wav
            // parts can start wie 001 or 0001

            if (lWavNameParts.Length == 1)
            {
                // Duration truncated to whole milliseconds; the file must be a readable WAV, or
                // this throws.
                using (WaveFileReader lReaderOrig = new WaveFileReader(FullFileName))
                {
                    Length = (int)lReaderOrig.TotalTime.TotalMilliseconds;
                }
            }                        
            else
            {
                // For 0007_a.wav_100_600_500_.wav the parts are 0007, a.wav, 100, 600, 500 and
                // .wav, giving Number 0007, StartPosition 100, EndPosition 600 and Length 500; a
                // part that fails to parse sets its field to 0.
                if (lWavNameParts.Length > 1)
                {
                    Number = lWavNameParts[0];
                }                
                // Length is read only when the trailing _.wav part is present; a name with fewer
                // parts leaves the missing fields at 0.
                if (lWavNameParts.Length > 5)
                {
                    int.TryParse(lWavNameParts[4], out Length);
                }                
                if (lWavNameParts.Length > 3)
                {
                    int.TryParse(lWavNameParts[2], out StartPosition);
                }                
                if (lWavNameParts.Length > 4)
                {
                    int.TryParse(lWavNameParts[3], out EndPosition);
                }
                
            }
        }
    }
}
