/*
 * Produces random parameter sets and value sequences for audio effects: reverb, echo, flanger,
 * chorus, gargle and equalizer settings, pan, pitch and volume curves, filter frequencies and enum
 * picks. Almost every draw builds a fresh System.Random seeded from a new GUID's hash. Most
 * integer helpers go through IntValue, whose upper bound is inclusive, and the private Float,
 * Double and UInt overloads just convert its whole-number result, which callers divide to get
 * fractions. Curve lists are chains of segments in which each segment starts where the previous
 * one ended, so pan, bandpass, equalizer, pitch and volume paths stay continuous. No state is kept
 * between calls, except that PanRangeList appends a text trace to a file in the temp directory
 * each time it runs.
 */
using System;
using System.Collections.Generic;
using static LexiconAndStuff.Lexicon;
using System.ComponentModel.DataAnnotations;
using System.IO;

namespace LexiconAndStuff
{
   /// <summary>
   /// Holds no data; every member is static except ResetGoToNextStepAmount, which needs an instance
   /// although it reads no instance state.
   /// </summary>
   public class Randomizer
    {
        /// <summary>
        /// Returns -1 or 1 with equal odds by indexing a two-element array with a draw of 0 or 1,
        /// so it can serve as a sign multiplier.
        /// </summary>
        public static int PlusMinus
        {
            get
            {
                int aPlusMinus = 1;
                int[] arIntPlusMinus = { -1, 1 };
                // Each call builds its own Random seeded from a fresh GUID's hash, so separate
                // calls do not share a generator; the same pattern recurs throughout the class.
                aPlusMinus = arIntPlusMinus[new Random(Guid.NewGuid().GetHashCode()).Next(2)];
                return aPlusMinus;
            }
        }

        /// <summary>
        /// A fair coin that is true when ZeroOne yields 1. CalculateUpOrDown, PlusMinusInt,
        /// FillPitchRangeList and Chorus use it for their branch choices.
        /// </summary>
        public static bool TrueFalse()
        {
            var aBool = ZeroOne == 1;
            return aBool;
        }

        public static int ZeroOne
        {
            get
            {
                // Next's upper bound is exclusive, so Next(0, 2) gives 0 or 1.
                int aZeroOne = new Random(Guid.NewGuid().GetHashCode()).Next(0, 2);
                return aZeroOne;
            }
        }


        /// <summary>
        /// The result is a whole number despite the float type: it is IntValue's draw in
        /// [pMinValue, pMaxValue]. Callers get fractions by dividing, e.g. Float(20, 10000) / 100
        /// spans 0.2 to 100 in steps of 0.01.
        /// </summary>
        static float Float(int pMinValue, int pMaxValue)
        {
            var aFloat = IntValue(pMinValue, pMaxValue);
            return (aFloat);
        }


        /// <summary>
        /// Draws whole numbers starting just below pMinValue and redraws any result under it, so
        /// the result is a whole number from the ceiling of pMinValue up to pMaxValue. Example: .1f
        /// rounds as 0.6 to 1, minInt becomes 0, and a 0 is rejected, so Float(.1f, 10) yields
        /// 1..10. There must be a whole number between the two bounds for a draw to pass.
        /// </summary>
        static float Float(float pMinValue, int pMaxValue)
        {
            int aMinTemp = (int)Math.Round(pMinValue + .5f);
            int minInt = (aMinTemp - 1);

            float aFloat = IntValue(minInt, pMaxValue);

            while (aFloat < pMinValue)
            {
                aFloat = IntValue(minInt, pMaxValue);
            }
            
            return (aFloat);
        }

        /// <summary>
        /// Draws a whole number from 0 to pMaxValue inclusive and returns it as a double; MixDelay
        /// relies on it.
        /// </summary>
        static double Double(int pMaxValue)
        {
            var aDouble = IntValue(0, pMaxValue);
            return (aDouble);
        }

        /// <summary>
        /// Casts IntValue's draw to uint; with a non-negative minimum, as in Gargle's 1..1000, the
        /// value is unchanged.
        /// </summary>
        static uint UInt(int pMinValue, int pMaxValue)
        {
            uint aUInt = (uint)IntValue(pMinValue, pMaxValue);
            return (aUInt);
        }

        /// <summary>
        /// Adds 1 to the upper bound because Random.Next excludes it, so both ends are reachable:
        /// IntValue(0, 3) yields 0, 1, 2 or 3. Equal bounds return that value. A minimum more than
        /// one above the maximum makes Next throw ArgumentOutOfRangeException.
        /// </summary>
        public static int IntValue(int pMinValue, int pMaxValue)
        {
            return new Random(Guid.NewGuid().GetHashCode()).Next(pMinValue, pMaxValue + 1);
        }



        /// <summary>
        /// Each field is drawn from a fixed integer span, and fields with a divisor become
        /// fractional. ReflectionsDelay = Float(0, 3000) / 1000 covers 0 to 3 in steps of 0.001,
        /// and Density covers 10 to 100 in steps of 0.01. Room, RoomHf, Reflections, Reverb and
        /// Quality stay whole numbers, such as -1000..0 for Room.
        /// </summary>
        public static I3DL2Reverb I3DL2Reverb
        {
            get
            {
                var aI3DL2Reverb = new Lexicon.I3DL2Reverb()
                {
                    Room = Randomizer.IntValue(-1000, 0),
                    RoomHf = Randomizer.IntValue(-10000, 1110),
                    RoomRollOffFactor = Randomizer.Float(0, 10),
                    DecayTime = Float(20, 10000) / 100,
                    DecayHfRatio = Float(10, 2000) / 100,
                    Reflections = Randomizer.IntValue(-10000, 3000),
                    ReflectionsDelay = Float(0, 3000) / 1000,
                    Reverb = Randomizer.IntValue(-10000, 5000),
                    ReverbDelay = Float(0, 4000) / 1000,
                    Diffusion = Float(0, 10000) / 100,
                    Density = Float(1000, 10000) / 100,
                    HfReference = Randomizer.Float(2, 20000),
                    Quality = Randomizer.IntValue(0, 3)
                };

                return aI3DL2Reverb;
            }
        }
        /// <summary>
        /// InGain is a whole number from -3 to 0 and ReverbMix one from -5 to 0. HighFreqRtRatio
        /// runs 0.001..0.999. ReverbTime is a draw of 10000..30000000 divided by 1000, so it spans
        /// 10 to 30000.
        /// </summary>
        public static Reverb Reverb
        {
            get
            {
                var aReverb = new Lexicon.Reverb()
                {
                    InGain = Randomizer.IntValue(-3, 0),
                    HighFreqRtRatio = Float(1, 999) / 1000,
                    ReverbTime = Float(10000, 30000000) / 1000,
                    ReverbMix = (Randomizer.Float(-5, 0))
                };

                return aReverb;
            }
        }

        /// <summary>
        /// Returns a whole number from 20 to 9999 as a float; Next's exclusive bound means 10000
        /// never appears, unlike Float(20, 10000). The initial 1000f is always overwritten.
        /// </summary>
        static float FloatDelay
        {
            get
            {
                float aFloatDelay = 1000f;
                Random r = new Random(Guid.NewGuid().GetHashCode());
                aFloatDelay = r.Next(20, 10000);

                return aFloatDelay;
            }
        }

        /// <summary>
        /// The span of the random denominator depends on the effect type, from 20..40 for dbtRumble
        /// up to 10000..25000 for dbpetRegularDynamic, with both ends inclusive. Any type without a
        /// case keeps 200.
        /// </summary>
        public static int BandpassFrequencyChangeDenominator(DynamicBandPassEffectType pDynamicBandPassEffectType)
        {
            int aFrequencyChangeDenominator = 200;

            switch (pDynamicBandPassEffectType)
            {
                case Lexicon.DynamicBandPassEffectType.dbtRumble:
                    aFrequencyChangeDenominator = IntValue(20, 40);
                    break;
                case Lexicon.DynamicBandPassEffectType.dbtHelicopter:
                    aFrequencyChangeDenominator = IntValue(60, 100);
                    break;
                case Lexicon.DynamicBandPassEffectType.dbtWahwAh:
                    aFrequencyChangeDenominator = IntValue(200, 400);
                    break;
                case Lexicon.DynamicBandPassEffectType.dbtSlowWahwAh:
                    aFrequencyChangeDenominator = IntValue(4000, 8000);
                    break;
                case Lexicon.DynamicBandPassEffectType.dbpetRegularDynamic:
                    aFrequencyChangeDenominator = IntValue(10000, 25000);
                    break;
            }

            return aFrequencyChangeDenominator;
        }
        /// <summary>
        /// Feedback covers 0..100 and DryWet 50..100, both in steps of 0.01, and both delays are
        /// whole numbers from 20 to 10000. EchoNum is drawn after the delays, and for mono the
        /// right delay is overwritten with the left so both channels match.
        /// </summary>
        public static Echo Echo
        {
            get
            {
                var aEcho = new Echo();
                aEcho.Feedback = (Float(0, 10000) / 100);
                aEcho.DryWet = (Float(5000, 10000) / 100);
                aEcho.DelayLeft = (Float(20, 10000));
                aEcho.DelayRight = (Float(20, 10000));
                aEcho.EchoNum = EchoEnum;

                if (aEcho.EchoNum == EchoEnum.echoMono)
                {
                    aEcho.DelayRight = aEcho.DelayLeft;
                }

                return aEcho;
            }
        }

        /// <summary>
        /// OneOutOf(10) yields 1..10 and only 1 passes the &lt; 2 test, so echoMono comes back with
        /// a 1 in 10 chance and echoPan otherwise.
        /// </summary>
        public static EchoEnum EchoEnum
        {
            get
            {
                var aEchoTypeEnum = EchoEnum.echoPan;
                var aOneOutOf = OneOutOf(10);

                if (aOneOutOf < 2)
                {
                    aEchoTypeEnum = EchoEnum.echoMono;
                }

                return aEchoTypeEnum;
            }
        }


        /// <summary>
        /// Picks one of the five listed pan types with equal odds through Next(5), which gives an
        /// index from 0 to 4; the initial panStatic is always replaced.
        /// </summary>
        public static PanEnum PanType
        {
            get
            {
                PanEnum aPan = PanEnum.panStatic;
                PanEnum [] arPanEnums = { PanEnum.panStatic, PanEnum.panPanLeft, PanEnum.panPanRight, PanEnum.panPanRightAndLeft, PanEnum.panSweep };
                aPan = arPanEnums[new Random(Guid.NewGuid().GetHashCode()).Next(5)];
                return aPan;
            }
        }

        /// <summary>
        /// Returns 8..29, since Next excludes 30; PanRangeList uses this count for every pan type
        /// except panStatic.
        /// </summary>
        public static int PanSweepCount
        {
            get
            {
                int aPanSweepCount = new Random(Guid.NewGuid().GetHashCode()).Next(8, 30);

                return aPanSweepCount;
            }
        }

        /// <summary>
        /// Uses the same 8..29 span as PanSweepCount but makes its own draw.
        /// </summary>
        public static int PitchSweepCount
        {
            get
            {
                int aPitchSweepCount = new Random(Guid.NewGuid().GetHashCode()).Next(8, 30);

                return aPitchSweepCount;
            }
        }


        /// <summary>
        /// Redraws PanRange values in [-1, 1) until the end lies at least 1 from the start. Because
        /// both values lie in that interval, a positive start always gets a negative end and a
        /// negative start a positive one. Start 0.5 accepts only ends in [-1, -0.5], about a
        /// quarter of the draws; the nearer the start is to 0, the fewer draws qualify and the
        /// longer the loop runs.
        /// </summary>
        public static float PanEndPosition(float pStartPan)
        {
            float endPan = pStartPan;

            while (Math.Abs(pStartPan - endPan) < 1)
            {
                endPan = PanRange;
            }

            return endPan;
        }

        /// <summary>
        /// Builds a chained pan path of one segment for panStatic, otherwise 8..29 segments, each
        /// crossing zero as PanEndPosition requires; even the static segment has an end that
        /// differs from its start. It then appends the pan type, the count and the segments to
        /// __rangestruct.txt in the temp directory, and the StreamWriter creates that file if it is
        /// absent.
        /// </summary>
        public static List<RangeStructFloat> PanRangeList(PanEnum pPanEnum)
        {
            List<RangeStructFloat> aRangeStructFloatList = null;
            int cPanSweepCount = 0;

            if (pPanEnum == PanEnum.panStatic)
            {
                cPanSweepCount = 1;
            }
            else
            {
                cPanSweepCount = PanSweepCount;
            }

            aRangeStructFloatList = FillRangeStructFloatList(cPanSweepCount);

            using(StreamWriter aStreamWriter = new StreamWriter(Path.Combine(Path.GetTempPath(), "__rangestruct.txt"), true))
            {
                aStreamWriter.WriteLine("panenum =  " + pPanEnum.ToString());
                aStreamWriter.WriteLine("sweepCount =  " + cPanSweepCount.ToString());

                // The loop stops at count - 1, so the last segment is not written; for panStatic,
                // with a count of 1, only the two header lines and the separator appear.
                for (int i = 0; i < (cPanSweepCount - 1); i++)
                {
                    aStreamWriter.WriteLine(i.ToString() + " " + aRangeStructFloatList[i].StartPosition.ToString() + " - " + aRangeStructFloatList[i].EndPosition.ToString());
                }

                aStreamWriter.WriteLine("================================== ");
            }

            return aRangeStructFloatList;
        }

        /// <summary>
        /// Builds two chained segments with the pan routine, so the values lie in [-1, 1) and the
        /// second segment begins at the first one's end.
        /// </summary>
        public static List<RangeStructFloat> BandpassRangeList()
        {
            List<RangeStructFloat> aRangeStructFloatList = null;
            int cSweepCount = 2;

            aRangeStructFloatList = FillRangeStructFloatList(cSweepCount);

          
            return aRangeStructFloatList;
        }

        /// <summary>
        /// Clamps a negative minimum to 0, draws a double in [min, max), rounds it to a whole
        /// number and casts it to int. Example: min -5 and max 100 with a draw of 0.4 give 0 + 0.4
        /// * 100 = 40. Math.Round sends midpoints to the even neighbour, so 40.5 becomes 40, and a
        /// draw such as 99.7 rounds up to 100, so the maximum itself can come back.
        /// </summary>
        public static int BaseSampleStartPoint(double pMinValue, double pMaxValue)
        {
            if (pMinValue < 0)
            {
                pMinValue = 0;
            }

            // generates a random number between minValue and maxValue (could be much larger)
            double aBaseSampleStartPoint = (new Random(Guid.NewGuid().GetHashCode()).NextDouble() * (pMaxValue - pMinValue) + pMinValue);

            // rounds it off so that it has no decimals
            aBaseSampleStartPoint = Math.Round(aBaseSampleStartPoint, 0);

            return (int)aBaseSampleStartPoint;
        }

        /// <summary>
        /// A static speed gives one segment whose start equals its end, taken by coin from the low
        /// band [0.0625, 1) or the high band [1, 16). Otherwise the change type sets the segment
        /// count and the first direction. The first segment starts in the band that fits that
        /// direction, each later one starts at the previous end, and the direction flips on every
        /// segment.
        /// </summary>
        public static List<RangeStructFloat> FillPitchRangeList(GenericDynamicChangeEnum pDynamicPitchChangeEnum, bool pIsStaticSpeed)
        {
            List<RangeStructFloat> aRangeStructFloatList = new List<RangeStructFloat>();

            if (pIsStaticSpeed)
            {
                var aTrueFalse = TrueFalse();

                RangeStructFloat aStruct = new RangeStructFloat();

                if (aTrueFalse)
                {
                    aStruct.StartPosition = PitchDynamicFloatLow;
                }
                else
                {
                    aStruct.StartPosition = PitchDynamicFloatHigh;
                }

                aStruct.EndPosition = aStruct.StartPosition;
                aRangeStructFloatList.Add(aStruct);
            }
            else
            {
                var aSweepCount = CalculateSweepCount(pDynamicPitchChangeEnum);
                // For types that are not sweeps CalculateSweepCount returns 1, so only one segment
                // is built, and it goes up only for pdGlissUp and pdStepUp.
                var aUpOrDownBool = CalculateUpOrDown(pDynamicPitchChangeEnum);
            
                for (int i = 0; i < aSweepCount; i++)
                {
                    RangeStructFloat aStruct = new RangeStructFloat();

                    if (aRangeStructFloatList.Count == 0)
                    {
                        if (aUpOrDownBool)
                        {
                            aStruct.StartPosition = PitchDynamicFloatLow;
                            aStruct.EndPosition = DynamicFloatHigher(aStruct.StartPosition);
                            aUpOrDownBool = false;
                        }
                        else
                        {
                            aStruct.StartPosition = PitchDynamicFloatHigh;
                            aStruct.EndPosition = DynamicFloatLower(aStruct.StartPosition);
                            aUpOrDownBool = true;
                        }
                    }
                    else
                    {
                        // Index i - 1 is valid because the list grows by one on each pass, so
                        // Count equals i and this branch only runs from i = 1.
                        RangeStructFloat aPreviousStruct = aRangeStructFloatList[i-1];

                        if(aUpOrDownBool)
                        {
                            aStruct.StartPosition = aPreviousStruct.EndPosition;
                            aStruct.EndPosition = DynamicFloatHigher(aStruct.StartPosition);
                            aUpOrDownBool = false;
                        }
                        else
                        {
                            aStruct.StartPosition = aPreviousStruct.EndPosition;
                            aStruct.EndPosition = DynamicFloatLower(aStruct.StartPosition);
                            aUpOrDownBool = true;
                        }
                    }

                    aRangeStructFloatList.Add(aStruct);
                }
            }

            return aRangeStructFloatList;
        }


        /// <summary>
        /// Works like the dynamic branch of FillPitchRangeList but on volume levels. The first
        /// start comes from [0.01, 0.5) when going up or from [0.5, 1) when going down, and every
        /// end stays within 0.01..1. Example: going up from 0.3 gives an end in [0.3, 1), and the
        /// next segment falls from there toward 0.01.
        /// </summary>
        public static List<RangeStructFloat> FillVolumeRangeList(GenericDynamicChangeEnum pDynamicVolumeChangeEnum)
        {
            List<RangeStructFloat> aRangeStructFloatList = new List<RangeStructFloat>();

            var aSweepCount = CalculateSweepCount(pDynamicVolumeChangeEnum);
            var aUpOrDownBool = CalculateUpOrDown(pDynamicVolumeChangeEnum);
            
            for (int i = 0; i < aSweepCount; i++)
            {
                RangeStructFloat aStruct = new RangeStructFloat();

                if (aRangeStructFloatList.Count == 0)
                {
                    if (aUpOrDownBool)
                    {
                        aStruct.StartPosition = VolumeDynamicFloatLow;
                        aStruct.EndPosition = VolumeFloatHigher(aStruct.StartPosition);
                        aUpOrDownBool = false;
                    }
                    else
                    {
                        aStruct.StartPosition = VolumeDynamicFloatHigh;
                        aStruct.EndPosition = VolumeFloatLower(aStruct.StartPosition);
                        aUpOrDownBool = true;
                    }
                }
                else
                {
                    RangeStructFloat aPreviousStruct = aRangeStructFloatList[i - 1];

                    if (aUpOrDownBool)
                    {
                        aStruct.StartPosition = aPreviousStruct.EndPosition;
                        aStruct.EndPosition = VolumeFloatHigher(aStruct.StartPosition);
                        aUpOrDownBool = false;
                    }
                    else
                    {
                        aStruct.StartPosition = aPreviousStruct.EndPosition;
                        aStruct.EndPosition = VolumeFloatLower(aStruct.StartPosition);
                        aUpOrDownBool = true;
                    }
                }

                aRangeStructFloatList.Add(aStruct);
            }

            return aRangeStructFloatList;
        }
        /// <summary>
        /// Returns a whole number from 20 to 50 inclusive.
        /// </summary>
        private int ResetGoToNextStepAmount()
        {
            int resetAmount = IntValue(20, 50);

            return resetAmount;
        }

        /// <summary>
        /// Sweep types get a random first direction. pdGlissUp and pdStepUp always start up (true),
        /// and every other value, including pdNoChange, starts down.
        /// </summary>
        static bool CalculateUpOrDown(GenericDynamicChangeEnum pDynamicPitchChangeEnum)
        {
            bool aUpOrDown = false;

            if(pDynamicPitchChangeEnum == GenericDynamicChangeEnum.pdSweepSmooth || pDynamicPitchChangeEnum == GenericDynamicChangeEnum.pdSweepStep)
            {
                aUpOrDown = TrueFalse();
            }
            else if(pDynamicPitchChangeEnum == GenericDynamicChangeEnum.pdGlissUp || pDynamicPitchChangeEnum == GenericDynamicChangeEnum.pdStepUp)
            {
                aUpOrDown = true;
            }

            return aUpOrDown;
        }

        /// <summary>
        /// Sweep types get 2..15 segments and every other change type gets exactly one.
        /// </summary>
        static int CalculateSweepCount(GenericDynamicChangeEnum pDynamicPitchChangeEnum)
        {
            int aSweepCount = 1;

            if(pDynamicPitchChangeEnum == GenericDynamicChangeEnum.pdSweepSmooth || pDynamicPitchChangeEnum == GenericDynamicChangeEnum.pdSweepStep)
            {
                aSweepCount = IntValue(2, 15);
            }

            return aSweepCount;
        }

        /// <summary>
        /// Builds chained ranges of band indices over bands 0..7. The first start is random, each
        /// later segment starts at the previous end, and each end lies at least three indices from
        /// its start.
        /// </summary>
        static List<RangeStructInt32> FillEqualizerRangeList(int sweepCount)
        {
            List<RangeStructInt32> aRangeStructFloatList = new List<RangeStructInt32>();

            for (int i = 0; i < sweepCount; i++)
            {
                RangeStructInt32 aStruct = new RangeStructInt32();

                if(aRangeStructFloatList.Count == 0)
                {
                    aStruct.StartPosition = EqualizerBandStartPosition;
                    aStruct.EndPosition = EqualizerBandEndPosition(aStruct.StartPosition);
                }
                else
                {
                    aStruct.StartPosition = aRangeStructFloatList[i - 1].EndPosition;
                    aStruct.EndPosition = EqualizerBandEndPosition(aStruct.StartPosition);
                }

                aRangeStructFloatList.Add(aStruct);
            }

            return aRangeStructFloatList;
        }

        /// <summary>
        /// Redraws band indices 0..7 until the end is at least 3 from the start. Every start has at
        /// least one valid end: start 3 allows 0, 6 or 7, and start 4 allows 0, 1 or 7.
        /// </summary>
        static int EqualizerBandEndPosition(int pStartPosition)
        {
            int endPosition = pStartPosition;

            while(Math.Abs(pStartPosition - endPosition) < 3)
            {
                endPosition = EqualizerBandIndex;
            }

            return endPosition;
        }

        /// <summary>
        /// Chains sweepCount pan segments, each starting at the previous end, so neighbouring
        /// segments share a point and alternate sides of zero. A sweepCount of 0 or less returns an
        /// empty list.
        /// </summary>
        static List<RangeStructFloat> FillRangeStructFloatList(int sweepCount)
        {
            List<RangeStructFloat> aRangeStructFloatList = new List<RangeStructFloat>();

            for (int i = 0; i < sweepCount; i++)
            {
                RangeStructFloat aStruct = new RangeStructFloat();

                if (aRangeStructFloatList.Count == 0)
                {
                    aStruct.StartPosition = PanStartPositionFloat;
                    aStruct.EndPosition = PanEndPosition(aStruct.StartPosition);
                }
                else
                {
                    aStruct.StartPosition = aRangeStructFloatList[i - 1].EndPosition;
                    aStruct.EndPosition = PanEndPosition(aStruct.StartPosition);
                }

                aRangeStructFloatList.Add(aStruct);
            }

            return aRangeStructFloatList;
        }

        /// <summary>
        /// Returns a fresh PanRange value in [-1, 1); the 1f default is always overwritten.
        /// </summary>
        public static float PanStartPositionFloat
        {
            get
            {
                float aValue = 1f;
                aValue = PanRange;


                return aValue;

            }
        }
        public static int EqualizerBandStartPosition
        {
            get
            {
                int aValue = EqualizerBandIndex;

                return aValue;
            }
        }

        /// <summary>
        /// Maps NextDouble's [0, 1) onto [-1, 1) by subtracting 0.5 and doubling. A draw of 0.75
        /// becomes 0.5 and 0 becomes -1, while 1 itself is never reached.
        /// </summary>
        public static float PanRange
        {
            get
            {
                double aValue = new Random(Guid.NewGuid().GetHashCode()).NextDouble();
                aValue = aValue - .5;
                aValue = aValue * 2;


                return (float)aValue;
            }
        }

        /// <summary>
        /// Returns a band index from 0 to 7, since Next excludes 8.
        /// </summary>
        public static int EqualizerBandIndex
        {
            get
            {
                int aValue = new Random(Guid.NewGuid().GetHashCode()).Next(0, 8);

                return aValue;
            }
        }
        /// <summary>
        /// Returns a whole number from 1 to pTotal inclusive. A pTotal of 0 gives Next(1, 1), which
        /// returns 1, and a negative pTotal makes Next throw ArgumentOutOfRangeException.
        /// </summary>
        public static int OneOutOf(int pTotal)
        {
            int aValue = new Random(Guid.NewGuid().GetHashCode()).Next(1, pTotal + 1);

            return aValue;
        }


        /// <summary>
        /// True with a probability of 1 in pTotal, since only a draw of 1 counts: OneOutOfBool(4)
        /// is true about a quarter of the time and OneOutOfBool(1) always.
        /// </summary>
        public static bool OneOutOfBool(int pTotal)
        {
            int aValue = new Random(Guid.NewGuid().GetHashCode()).Next(1, pTotal + 1);

            bool aIsOneOut = aValue == 1;

            return aIsOneOut;
        }

        /// <summary>
        /// Returns NextDouble's value in [0, 1), narrowed to float.
        /// </summary>
        public static float VolumeFloat
        {
            get
            {
                double aValue = new Random(Guid.NewGuid().GetHashCode()).NextDouble();

                return (float)aValue;

            }
        }

        /// <summary>
        /// Returns a whole number from 20 to 219 as a float; HighPassFloat goes on from 220 to 439,
        /// so the two spans do not overlap.
        /// </summary>
        public static float LowPassFloat
        {
            get
            {
                Random r = new Random(Guid.NewGuid().GetHashCode());
                var aValue = r.Next(20, 220);

                return aValue;
            }
        }

        public static float HighPassFloat
        {
            get
            {
                Random r = new Random(Guid.NewGuid().GetHashCode());

                var aValue = r.Next(220, 440);

                return aValue;

            }
        }

        /// <summary>
        /// Draws an octave index from -1 to 9 and turns it into a frequency. Index -1 has no case
        /// in RandomizedOctaveFreqency, so about 1 call in 11 returns 5.
        /// </summary>
        public static float BandPassFloat
        {
            get
            {
                Random r = new Random(Guid.NewGuid().GetHashCode());
                var aRandomOctave = r.Next(-1, 10);
                var aValue = RandomizedOctaveFreqency(aRandomOctave);

                return aValue;
            }
        }

        /// <summary>
        /// Each octave from 0 to 9 has a centre value that PlusMinusInt moves up or down by 40
        /// percent: octave 4 yields 616 or 264, never 440 itself. Any other index keeps the
        /// starting 5.
        /// </summary>
        static int RandomizedOctaveFreqency(int pOctave)
        {
            int aValue = 5;

            switch(pOctave)
            {
                case 0:
                    aValue = PlusMinusInt(20, .4);
                    break;
                case 1:
                    aValue = PlusMinusInt(55, .4);
                    break;
                case 2:
                    aValue = PlusMinusInt(110, .4);
                    break;
                case 3:
                    aValue = PlusMinusInt(220, .4);
                    break;
                case 4:
                    aValue = PlusMinusInt(440, .4);
                    break;
                case 5:
                    aValue = PlusMinusInt(880, .4);
                    break;
                case 6:
                    aValue = PlusMinusInt(1720, .4);
                    break;
                case 7:
                    aValue = PlusMinusInt(3450, .4);
                    break;
                case 8:
                    aValue = PlusMinusInt(7080, .4);
                    break;
                case 9:
                    aValue = PlusMinusInt(14160, .4);
                    break;
            }

            return aValue;
        }

        /// <summary>
        /// Flips a coin between pValue * (1 + pPlusMinusPart) and pValue * (1 - pPlusMinusPart),
        /// and the int cast truncates toward zero. Example: 20 with 0.4 gives 28 or 12.
        /// </summary>
        static int PlusMinusInt(int pValue, double pPlusMinusPart)
        {
            int aValue = pValue;

            if (TrueFalse())
            {
                aValue = (int)(pValue + (pValue * pPlusMinusPart));
            }
            else
            {
                aValue = (int)(pValue - (pValue * pPlusMinusPart));
            }

            return aValue;
        }

        /// <summary>
        /// Redraws a value cast from 1..6 until it differs from psNoChange, so psNoChange is never
        /// returned.
        /// </summary>
        public static StaticPitchChangeEnum StaticPitchChange
        {
            get
            {
                StaticPitchChangeEnum pitchChange = Lexicon.StaticPitchChangeEnum.psNoChange;

                while(pitchChange == Lexicon.StaticPitchChangeEnum.psNoChange)
                {
                    pitchChange = (StaticPitchChangeEnum)IntValue(1, 6);
                }

                return pitchChange;
            }
        }

        /// <summary>
        /// Uses the same rejection loop for GenericDynamicChangeEnum: it draws 1..6 and never
        /// returns pdNoChange.
        /// </summary>
        public static GenericDynamicChangeEnum DynamicGenericChange
        {
            get
            {
                GenericDynamicChangeEnum pitchChange = Lexicon.GenericDynamicChangeEnum.pdNoChange;

                while (pitchChange == GenericDynamicChangeEnum.pdNoChange)
                {
                    pitchChange = (GenericDynamicChangeEnum)IntValue(1, 6);
                }

                return pitchChange;
            }
        }

        /// <summary>
        /// Returns a uniform value between the start and 4. A start below 4 moves up, so 0.5 gives
        /// a value in [0.5, 4). A start above 4, which can follow a fall from the high band, yields
        /// a value between 4 and the start, so the result comes out lower.
        /// </summary>
        static float DynamicFloatHigher(float pStartPosition)
        {
            double dblStartPos = pStartPosition;

            double aTopRange = 4;

            var aNewPosition = (new Random(Guid.NewGuid().GetHashCode()).NextDouble() * (aTopRange - dblStartPos) + dblStartPos);

            float flPosition = (float)aNewPosition;

            return flPosition;
        }

        /// <summary>
        /// Returns a uniform value from 0.0625 up to the start, so a start of 2 gives a value in
        /// [0.0625, 2). Starts in the pitch chains never drop below 0.0625, so the results stay at
        /// or above it.
        /// </summary>
        static float DynamicFloatLower(float pStartPosition)
        {
            double aBottomRange = .0625;
            double dblStartPos = pStartPosition;

            var aNewPosition = (new Random(Guid.NewGuid().GetHashCode()).NextDouble() * (dblStartPos - aBottomRange) + aBottomRange);

            float flPosition = (float)aNewPosition;

            return flPosition;
        }

        /// <summary>
        /// The low pitch band [0.0625, 1), which supplies the start when the first pitch move goes
        /// up.
        /// </summary>
        public static float PitchDynamicFloatLow
        {
            get
            {
                double aBottomRange = .0625;
                double aTopRange = 1;
                float aNewPosition = (float)(new Random(Guid.NewGuid().GetHashCode()).NextDouble() * (aTopRange - aBottomRange) + aBottomRange);

                return aNewPosition;
            }
        }

        /// <summary>
        /// The high pitch band [1, 16), which supplies the start when the first move goes down.
        /// </summary>
        public static float PitchDynamicFloatHigh
        {
            get
            {
                double aBottomRange = 1;
                double aTopRange = 16;
                float aNewPosition = (float)(new Random(Guid.NewGuid().GetHashCode()).NextDouble() * (aTopRange - aBottomRange) + aBottomRange);

                return aNewPosition;
            }
        }

        /// <summary>
        /// Returns a uniform value in [start, 1); volume starts never exceed 1, so the result never
        /// drops below the start.
        /// </summary>
        static float VolumeFloatHigher(float pStartPosition)
        {
            double dblStartPos = pStartPosition;
            double aTopRange = 1;

            var aNewPosition = (float)(new Random(Guid.NewGuid().GetHashCode()).NextDouble() * (aTopRange - dblStartPos) + dblStartPos);

            return aNewPosition;
        }

        /// <summary>
        /// Returns a uniform value from 0.01 up to the start, so a fall from 0.8 lands in [0.01,
        /// 0.8).
        /// </summary>
        static float VolumeFloatLower(float pStartPosition)
        {
            double aBottomRange = .01;
            double dblStartPos = pStartPosition;

            var aNewPosition = (float)(new Random(Guid.NewGuid().GetHashCode()).NextDouble() * (dblStartPos-aBottomRange) + aBottomRange);

            return aNewPosition;
        }


        /// <summary>
        /// The low volume band [0.01, 0.5).
        /// </summary>
        public static float VolumeDynamicFloatLow
        {
            get
            {
                double aBottomRange = .01;
                double aTopRange = .5;
                float aNewPosition = (float)(new Random(Guid.NewGuid().GetHashCode()).NextDouble() * (aTopRange - aBottomRange) + aBottomRange);

                return aNewPosition;
            }
        }

        /// <summary>
        /// The high volume band [0.5, 1).
        /// </summary>
        public static float VolumeDynamicFloatHigh
        {
            get
            {
                double aBottomRange = .5;
                double aTopRange = 1;
                float aNewPosition = (float)(new Random(Guid.NewGuid().GetHashCode()).NextDouble() * (aTopRange - aBottomRange) + aBottomRange);

                return aNewPosition;
            }
        }

        /// <summary>
        /// Maps each step value to a factor band and picks a value inside it in thousandths.
        /// Example: psHigh_1_2_Octave draws 2000..4000, and 3172 gives 3.172. A value with no case
        /// keeps the band 1..1, so it returns 1.
        /// </summary>
        public static float CalculateStaticPitchChange(StaticPitchChangeEnum pStaticPitchChangeEnum)
        {
            float valueToReturn = 1f;

            float bottom = 1f;
            float top = 1f;

            switch (pStaticPitchChangeEnum)
            {
                case StaticPitchChangeEnum.psLow_2_3_Octave:
                    bottom = .125f;
                    top = .25f;
                    break;
                case StaticPitchChangeEnum.psLow_1_2_Octave: bottom = .25f;
                    top = .5f;
                    break;
                case StaticPitchChangeEnum.psLow_Current_1_Octave: bottom = .5f;
                    top = 1f;
                    break;
                case StaticPitchChangeEnum.psHigh_Current_1_Octave: bottom = 1f;
                    top = 2f;
                    break;
                case StaticPitchChangeEnum.psHigh_1_2_Octave: bottom = 2f;
                    top = 4f;
                    break;
                case StaticPitchChangeEnum.psHigh_2_3_Octave: bottom = 4f;
                    top = 8f;
                    break;
            }

                // Float(int, int) includes both ends, so the top of a band can be returned, for
                // example exactly 2 for psHigh_Current_1_Octave.
                valueToReturn = Float((int)(bottom * 1000), (int)(top * 1000));
                valueToReturn = valueToReturn / 1000f;

            return valueToReturn;
        }

        /// <summary>
        /// Returns 0..pCount-1 in random order; a pCount of 0 or less gives an empty list.
        /// </summary>
        public static List<int> CreateAndShuffleIntegerList(int pCount)
        {
            List<int> newIntList = new List<int>();

            for (int i = 0; i < pCount; i++)
            {
                newIntList.Add(i);
            }

            ShuffleIntegerList(newIntList);

            return newIntList;
        }

        /// <summary>
        /// Walks the list once and swaps each element i with a random index j in [0, i], changing
        /// the list in place. One unseeded Random serves the whole pass instead of the GUID seeding
        /// used elsewhere.
        /// </summary>
        private static void ShuffleIntegerList(List<int> list)
        {
            Random random = new Random();

            for (int i = 0; i < list.Count; i++)
            {
                var j = random.Next(0, i + 1);

                var temp = list[j];

                list[j] = list[i];
                list[i] = temp;
            }
        }

        /// <summary>
        /// Uses the same in-place swap pass as ShuffleIntegerList, for strings; the caller's list
        /// is reordered and nothing is returned.
        /// </summary>
        public static void ShuffleList(List<string> pList)
        {
            Random random = new Random();

            for (int i = 0; i < pList.Count; i++)
            {
                var j = random.Next(0, i + 1);

                string temp = pList[j];

                pList[j] = pList[i];
                pList[i] = temp;
            }
        }

        /// <summary>
        /// RateHz is a whole number from 1 to 1000.
        /// </summary>
        public static Gargle Gargle
        {
            get
            {
                Gargle aGargle = new Gargle()
                {
                    RateHz = UInt(1, 1000)
                };

                return aGargle;
            }
        }

        /// <summary>
        /// Depth (10..10000) and Delay (20..10000) are whole numbers, and DryWet and Feedback run
        /// 5..20. Frequency uses the float-minimum Float, which yields 1..10, so after the division
        /// it is 0.01..0.10. WaveForm is the enum value 0 or 1.
        /// </summary>
        public static Flanger NormalFlange
        {
            get
            {
                var aFlanger = new Flanger()
                {
                    Depth = Float(10, 10000),
                    DryWet = Randomizer.Float(5, 20),
                    Feedback = Float(5, 20),
                    Frequency = Float(.1f, 10) / 100,
                    Phase = Randomizer.FlangerPhase,
                    Delay = Float(20, 10000),
                    WaveForm = (FlangerWaveForm)ZeroOne,
                    FileExtension = ".flange"
                };

                return aFlanger;
            }
        }

        /// <summary>
        /// Depth, DryWet and Delay are fixed and Feedback runs 200..300. Frequency comes out as
        /// 0.01, 0.02 or 0.03, since Float(.1f, 3) yields 1..3.
        /// </summary>
        public static Flanger MongolianOvertone
        {
            get
            {
                var aFlanger = new Flanger()
                {
                    Depth = 10,
                    DryWet = 100,
                    Feedback = Float(200, 300),
                    Frequency = Float(.1f, 3) / 100,
                    Phase = Randomizer.FlangerPhase,
                    Delay = 100000,
                    WaveForm = (FlangerWaveForm)ZeroOne,
                    FileExtension = ".mongovertone"
                };

                return aFlanger;
            }
        }

        /// <summary>
        /// Most values are fixed; only Depth (80..100), Delay (20..100), Phase and WaveForm vary.
        /// </summary>
        public static Flanger WoblyFlange
        {
            get
            {
                var aFlanger = new Flanger()
                {
                    Depth = Float(80, 100),
                    DryWet = 1000000,
                    Feedback = .01f,
                    Frequency = 500,
                    Phase = Randomizer.FlangerPhase,
                    Delay = Float(20, 100),
                    WaveForm = (FlangerWaveForm)ZeroOne,
                    FileExtension = ".reson"
                };

                return aFlanger;
            }
        }

        /// <summary>
        /// Float(.2f, 1) draws 0 or 1 and rejects 0, so Delay is always 1; Depth (80..100), Phase
        /// and WaveForm are the random parts.
        /// </summary>
        public static Flanger ScaryChorus
        {
            get
            {
                var aFlanger = new Flanger()
                {
                    Depth = Float(80, 100),
                    DryWet = 1000,
                    Feedback = .01f,
                    Frequency = 500,
                    Phase = Randomizer.FlangerPhase,
                    Delay = Float(.2f, 1),
                    WaveForm = (FlangerWaveForm)ZeroOne,
                    FileExtension = ".scchor"
                };

                return aFlanger;
            }
        }

        /// <summary>
        /// Picks Sin or Triangle with even odds, then draws whole-number ranges that grow with the
        /// type. Depth runs 10..40 for Light, 40..60 for Medium and 60..80 for Heavy, and Frequency
        /// is divided by 100, so it stays between 0 and 0.5. The default branch leaves the numeric
        /// fields as the Chorus constructor set them.
        /// </summary>
        public static Chorus Chorus(ChorusTypeEnum pChorusTypeEnum)
        {
            var aChorus = new Chorus();

            aChorus.waveForm = ChorusWaveForm.Sin;

            if(TrueFalse())
            {
                aChorus.waveForm = ChorusWaveForm.Triangle;
            }

            switch (pChorusTypeEnum)
            {
                case ChorusTypeEnum.Light:
                    aChorus.DryWet = Float(10, 100);
                    aChorus.Depth = Float(10, 40);

                    aChorus.Frequency = Float(0, 50) / 100;

                    aChorus.Feedback = Float(10, 30);
                    aChorus.Delay = Float(0, 40);

                    break;
                case ChorusTypeEnum.Medium:
                    aChorus.DryWet = Float(35, 100);
                    aChorus.Depth = Float(40, 60);

                    aChorus.Frequency = Float(5, 50) / 100;

                    aChorus.Feedback = Float(30, 50);
                    aChorus.Delay = Float(20, 50);

                    break;
                case ChorusTypeEnum.Heavy:

                    aChorus.DryWet = Float(35, 100);
                    aChorus.Depth = Float(60, 80);

                    aChorus.Frequency = Float(5, 50) / 100;

                    aChorus.Feedback = Float(50, 100);
                    aChorus.Delay = Float(40, 100);
                    break;
                default:
                    break;
            }

            return aChorus;
        }

        /// <summary>
        /// Sets one gain of 0..40 on one, two or three bands and returns the same array, so the
        /// caller's array changes in place. The array must not be empty, since every branch writes
        /// to a band.
        /// </summary>
        public static EqualizerBand[] StaticEqualizerBoost(EqualizerBand[] pEqualizerBands)
        {
            EqualizerBand[] aEqualizerBands = pEqualizerBands;

            Random random = new Random(Guid.NewGuid().GetHashCode());
            var aOneBandToChange = random.Next(0, pEqualizerBands.Length);

            int aGainAmount = IntValue(0, 40);

            int howManyBandsToChange = IntValue(1, 3);

            if(howManyBandsToChange == 1)
            {
                aEqualizerBands[aOneBandToChange].Gain = aGainAmount;
            }
            else if(howManyBandsToChange == 2)
            {
                aEqualizerBands[aOneBandToChange].Gain = aGainAmount;

                var aTwoBandToChange = 0;
                // For the two-band case, the second band must lie at least this many indices from
                // the first. With 8 bands the distance is 2, with 16 it is 8, with 31 it is 15,
                // and any other length uses 4.
                var aNeighborAmount = 4;

                if(pEqualizerBands.Length == 8)
                {
                    aNeighborAmount = 2;
                }
                else if(pEqualizerBands.Length == 16)
                {
                    aNeighborAmount = 8;
                }
                else if (pEqualizerBands.Length == 31)
                {
                    aNeighborAmount = 15;
                }


                aTwoBandToChange = random.Next(0, pEqualizerBands.Length);

                while(Math.Abs(aTwoBandToChange - aOneBandToChange) < aNeighborAmount)
                {
                    aTwoBandToChange = random.Next(0, pEqualizerBands.Length);
                }

                aEqualizerBands[aTwoBandToChange].Gain = aGainAmount;
            }
            else
            {
                aEqualizerBands[aOneBandToChange].Gain = aGainAmount;

                var aTwoBandToChange = 0;
                var aThreeBandToChange = 0;
                // With three bands the distance is 4 for 8 bands, wider than the 2 of the two-band
                // case; 16 and 31 bands use the same values as the two-band case.
                var aNeighborAmount = 4;

                if (pEqualizerBands.Length == 8)
                {
                    aNeighborAmount = 4;
                }
                else if (pEqualizerBands.Length == 16)
                {
                    aNeighborAmount = 8;
                }
                else if (pEqualizerBands.Length == 31)
                {
                    aNeighborAmount = 15;
                }

                aTwoBandToChange = random.Next(0, pEqualizerBands.Length);

                while (Math.Abs(aTwoBandToChange - aOneBandToChange) < aNeighborAmount)
                {
                    aTwoBandToChange = random.Next(0, pEqualizerBands.Length);
                }

                // The third band is kept away only from the second, so it may land back on the
                // first. With 8 bands, a first band of 1 and a second of 5, the third is 0 or 1.
                aThreeBandToChange = random.Next(0, pEqualizerBands.Length);

                while (Math.Abs(aTwoBandToChange - aThreeBandToChange) < aNeighborAmount)
                {
                    aThreeBandToChange = random.Next(0, pEqualizerBands.Length);
                }

                aEqualizerBands[aTwoBandToChange].Gain = aGainAmount;
                aEqualizerBands[aThreeBandToChange].Gain = aGainAmount;
            }

            return aEqualizerBands;
        }

        /// <summary>
        /// Returns eq8bands on every call; nothing is drawn.
        /// </summary>
        public static EqualizerBandTypeEnum EqualizerBandTypeEnum
        {

            get
            {
                EqualizerBandTypeEnum aEqualizeType = EqualizerBandTypeEnum.eq8bands;

                return aEqualizeType;
            }
        }

        /// <summary>
        /// Returns a whole number from 0 to 4.
        /// </summary>
        public static int StaticBandPassIntensity
        {
            get
            {
                var aStaticBandPassIntensity = IntValue(0, 4);

                return aStaticBandPassIntensity;
            }
        }

        /// <summary>
        /// Returns a random whole offset from 0 to pResultOutputLength inclusive, as a double.
        /// </summary>
        public static double MixDelay(int pResultOutputLength)
        {
            double aMixDelay = Double(pResultOutputLength);

            return aMixDelay;
        }

        /// <summary>
        /// Returns 8..29, since Next excludes 30.
        /// </summary>
        public static int EqualizerSweepCount
        {
            get
            {
                int aSweepCount = new Random(Guid.NewGuid().GetHashCode()).Next(8, 30);

                return aSweepCount;
            }
        }

        /// <summary>
        /// Casts a draw of 0 or 1, so only the enum values 0 and 1 can come back.
        /// </summary>
        public static BandPassTypeEnum BandPassTypeEnum
        {
            get
            {
                BandPassTypeEnum aBandpassTypeEnum = (BandPassTypeEnum)ZeroOne;

                return aBandpassTypeEnum;
            }
        }

        /// <summary>
        /// Returns the enum value 0, 1 or 2.
        /// </summary>
        public static DynamicBandPassEnum DynamicBandPassEnum
        {
            get
            {
                DynamicBandPassEnum aBandpassTypeEnum = (DynamicBandPassEnum)IntValue(0, 2);

                return aBandpassTypeEnum;
            }
        }

        /// <summary>
        /// Adds 1 to the coin, so only the values 1 and 2 come back, never 0.
        /// </summary>
        public static DirectionEnum Direction
        {
            get
            {
                DirectionEnum aDirectionEnum = (DirectionEnum)(ZeroOne + 1);

                return aDirectionEnum;
            }
        }

        /// <summary>
        /// Draws in two stages: a first value of 0..4 picks the span, where 1 leads to 0..2, 2 to
        /// 3..5, and 0, 3 or 4 to 7..20. So 3 draws in 5 land in 7..20, and 6 never occurs.
        /// </summary>
        public static int BandPassIntensity
        {
            get
            {
                var  aBandPassIntensity = IntValue(0, 4);

                if(aBandPassIntensity == 1)
                {
                    aBandPassIntensity = IntValue(0, 2);
                }
                else if(aBandPassIntensity == 2)
                {
                    aBandPassIntensity = IntValue(3, 5);
                }
                else
                {
                    aBandPassIntensity = IntValue(7, 20);
                }

                return aBandPassIntensity;
            }
        }

        public static Lexicon.FlangerPhase FlangerPhase
        {
            get
            {
                // Any of the enum values 0..4 can be returned.
                var aNumberValue = IntValue(0, 4);

                var aPhase = (Lexicon.FlangerPhase)aNumberValue;

                return aPhase;
            }
        }
    }
}
