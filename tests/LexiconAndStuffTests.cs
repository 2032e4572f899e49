/*
 * Checks by repeated sampling that each randomizer draw stays inside the bounds its effect type
 * asserts, and that the equalizer layouts and generated range lists keep their shape. Most tests
 * pass a draw to Draws and assert a bound on every result, so a test fails if any single draw of
 * the run falls outside. Tests that also need variety assert that enough distinct results
 * appeared. AssertChained is shared by the pan, pitch, volume and band-pass tests to check that
 * consecutive ranges meet end to start.
 */
using LexiconAndStuff;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using static LexiconAndStuff.Lexicon;

namespace Tests
{
    public class LexiconAndStuffTests
    {
        /// <summary>
        /// Calls pDraw pCount times and returns the results in call order. The default of 300 gives
        /// a bound check many chances to catch a stray value, and it makes it likely that every
        /// value of a small draw, such as the two signs of PlusMinus, shows up.
        /// </summary>
        private static List<T> Draws<T>(Func<T> pDraw, int pCount = 300)
        {
            return Enumerable.Range(0, pCount).Select(li => pDraw()).ToList();
        }

        /// <summary>
        /// Asserts that each range ends exactly where the next one starts, so the list forms one
        /// continuous path. An empty or one-element list passes, because the loop starts at index
        /// 1.
        /// </summary>
        private static void AssertChained(List<RangeStructFloat> pRanges)
        {
            for (int li = 1; li < pRanges.Count; li++)
            {
                Assert.Equal(pRanges[li - 1].EndPosition, pRanges[li].StartPosition);
            }
        }

        [Fact]
        public void EqualizerLayouts_HaveRisingBandsBuiltAnewEachCall()
        {
            // The eight-band layout doubles from 100 to 12800, and each of its bands has bandwidth
            // 0.8 and gain -40.
            Assert.Equal(new float[] { 100, 200, 400, 800, 1600, 3200, 6400, 12800 }, Lexicon.Equalizer_08_BaseBands().Select(lBand => lBand.Frequency));
            Assert.All(Lexicon.Equalizer_08_BaseBands(), lBand => Assert.Equal(new[] { 0.8f, -40f }, new[] { lBand.Bandwidth, lBand.Gain }));
            EqualizerBand[] l16 = Lexicon.Equalizer_16_BaseBands();
            EqualizerBand[] l31 = Lexicon.Equalizer_31_BaseBands();
            // The 16- and 31-band layouts share a default gain of -10. Only their end frequencies
            // are pinned, and the 31-band frequencies must already be in ascending order.
            Assert.Equal(new[] { 16, 31 }, new[] { l16.Length, l31.Length });
            Assert.Equal(new float[] { 120, 20000, 25, 25000 }, new[] { l16[0].Frequency, l16[15].Frequency, l31[0].Frequency, l31.Last().Frequency });
            Assert.All(l16.Concat(l31), lBand => Assert.Equal(-10f, lBand.Gain));
            Assert.Equal(l31.Select(lBand => lBand.Frequency).OrderBy(lFrequency => lFrequency), l31.Select(lBand => lBand.Frequency));
            // After this element is changed, a fresh call must still return -10, so each call has
            // to hand back a newly built layout rather than a shared array.
            l16[0].Gain = 5;
            Assert.Equal(-10f, Lexicon.Equalizer_16_BaseBands()[0].Gain);
        }

        [Fact]
        public void Reverbs_StayInsideTheirRanges()
        {
            // InRange accepts both ends as valid, so every one of the 300 reverb draws may touch a
            // bound but must not pass it.
            Assert.All(Draws(() => Randomizer.I3DL2Reverb), lReverb =>
            {
                Assert.InRange(lReverb.Room, -1000, 0);
                Assert.InRange(lReverb.DecayTime, 0.2f, 100f);
                Assert.InRange(lReverb.ReflectionsDelay, 0f, 3f);
                Assert.InRange(lReverb.Density, 10f, 100f);
                Assert.InRange(lReverb.Quality, 0, 3);
            });
            Assert.All(Draws(() => Randomizer.Reverb), lReverb =>
            {
                Assert.InRange(lReverb.InGain, -3, 0);
                Assert.InRange(lReverb.ReverbTime, 10f, 30000f);
                Assert.InRange(lReverb.ReverbMix, -5f, 0f);
                Assert.InRange(lReverb.HighFreqRtRatio, 0.001f, 0.999f);
            });
        }

        [Fact]
        public void Echo_MonoCopiesTheLeftDelay()
        {
            // Every mono echo must copy its left delay to the right. The Contains checks also
            // require both a mono echo and one with differing delays among the 300 draws.
            List<Echo> lEchos = Draws(() => Randomizer.Echo);
            Assert.Contains(lEchos, lEcho => lEcho.EchoNum == EchoEnum.echoMono);
            Assert.All(lEchos.Where(lEcho => lEcho.EchoNum == EchoEnum.echoMono), lEcho => Assert.Equal(lEcho.DelayLeft, lEcho.DelayRight));
            Assert.Contains(lEchos, lEcho => lEcho.DelayLeft != lEcho.DelayRight);
            Assert.All(lEchos, lEcho => Assert.InRange(lEcho.DryWet, 50f, 100f));
        }

        [Fact]
        public void Chorus_DrawsTheRangesOfItsType()
        {
            // Light and medium depths meet at 40. Heavy is checked on feedback and frequency
            // instead, and exactly two distinct wave forms must appear among its draws.
            Assert.All(Draws(() => Randomizer.Chorus(ChorusTypeEnum.Light)), lChorus => Assert.InRange(lChorus.Depth, 10f, 40f));
            Assert.All(Draws(() => Randomizer.Chorus(ChorusTypeEnum.Medium)), lChorus => Assert.InRange(lChorus.Depth, 40f, 60f));
            List<Chorus> lHeavy = Draws(() => Randomizer.Chorus(ChorusTypeEnum.Heavy));
            Assert.All(lHeavy, lChorus => Assert.InRange(lChorus.Feedback, 50f, 100f));
            Assert.All(lHeavy, lChorus => Assert.InRange(lChorus.Frequency, 0.05f, 0.5f));
            Assert.Equal(2, lHeavy.Select(lChorus => lChorus.waveForm).Distinct().Count());
        }

        [Fact]
        public void Flangers_CarryTheirExtensionAndANamedPhase()
        {
            Assert.All(Draws(() => Randomizer.FlangerPhase), lPhase => Assert.True(Enum.IsDefined(typeof(FlangerPhase), lPhase)));
            // Each of the four flanger presets is tied to its own extension, compared in this
            // fixed order. Every normal flange frequency lies between 0.01 and 0.1, and every
            // scary chorus delay is exactly 1.
            Assert.Equal(new[] { ".flange", ".mongovertone", ".reson", ".scchor" },
                new[] { Randomizer.NormalFlange, Randomizer.MongolianOvertone, Randomizer.WoblyFlange, Randomizer.ScaryChorus }.Select(lFlanger => lFlanger.FileExtension));
            Assert.All(Draws(() => Randomizer.NormalFlange), lFlanger => Assert.InRange(lFlanger.Frequency, 0.01f, 0.1f));
            Assert.All(Draws(() => Randomizer.ScaryChorus), lFlanger => Assert.Equal(1f, lFlanger.Delay));
        }

        [Fact]
        public void Gargle_RateIsBetween1And1000()
        {
            // RateHz is unsigned, so the bounds are written as uint literals for InRange to
            // compare values of one type.
            Assert.All(Draws(() => Randomizer.Gargle), lGargle => Assert.InRange(lGargle.RateHz, 1u, 1000u));
        }

        [Fact]
        public void Pan_TypesAreNamed_AndRangeListChainsSegmentsMovingAtLeast1()
        {
            Assert.All(Draws(() => Randomizer.PanType), lPan => Assert.True(Enum.IsDefined(typeof(PanEnum), lPan)));
            // A static pan yields a single range.
            Assert.Single(Randomizer.PanRangeList(PanEnum.panStatic));

            List<RangeStructFloat> lRanges = Randomizer.PanRangeList(PanEnum.panSweep);

            // A sweep has 8 to 29 segments, each ending inside -1..1 and moving at least 1, so
            // every segment covers at least half of the full width.
            Assert.InRange(lRanges.Count, 8, 29);
            AssertChained(lRanges);
            Assert.All(lRanges, lRange => Assert.True(Math.Abs(lRange.EndPosition - lRange.StartPosition) >= 1));
            Assert.All(lRanges, lRange => Assert.InRange(lRange.EndPosition, -1f, 1f));
            // PanRangeList also leaves a report file in the temp folder. The test looks for the
            // segment count there, written after two spaces following the equals sign.
            Assert.Contains("sweepCount =  " + lRanges.Count, File.ReadAllText(Path.Combine(Path.GetTempPath(), "__rangestruct.txt")));
        }

        [Fact]
        public void Pitch_StaticAndDynamicRangesChainAndFlipDirection()
        {
            // Both enums are cast to int and must lie in 1..6, so the value 0 must never be drawn.
            Assert.All(Draws(() => Randomizer.StaticPitchChange), lChange => Assert.InRange((int)lChange, 1, 6));
            Assert.All(Draws(() => Randomizer.DynamicGenericChange), lChange => Assert.InRange((int)lChange, 1, 6));
            // The low and high factors are reciprocal ranges: 1/8 to 1/4 against 4 to 8.
            Assert.All(Draws(() => Randomizer.CalculateStaticPitchChange(StaticPitchChangeEnum.psLow_2_3_Octave)), lFactor => Assert.InRange(lFactor, 0.125f, 0.25f));
            Assert.All(Draws(() => Randomizer.CalculateStaticPitchChange(StaticPitchChangeEnum.psHigh_2_3_Octave)), lFactor => Assert.InRange(lFactor, 4f, 8f));
            // With the flag true, a glide up yields one range that starts and ends at the same
            // point.
            Assert.All(Draws(() => Randomizer.FillPitchRangeList(GenericDynamicChangeEnum.pdGlissUp, true)), lRanges =>
                Assert.Equal(lRanges[0].StartPosition, Assert.Single(lRanges).EndPosition));

            // With the flag false, each glide up ends between its start and 4, and each glide down
            // between 0.0625 and its start. The Distinct checks require the end point to vary
            // across draws.
            List<RangeStructFloat> lUp = Draws(() => Randomizer.FillPitchRangeList(GenericDynamicChangeEnum.pdGlissUp, false)).Select(lRanges => Assert.Single(lRanges)).ToList();
            Assert.All(lUp, lRange => Assert.InRange(lRange.EndPosition, lRange.StartPosition, 4f));
            Assert.True(lUp.Select(lRange => lRange.EndPosition).Distinct().Count() > 1);
            List<RangeStructFloat> lDown = Draws(() => Randomizer.FillPitchRangeList(GenericDynamicChangeEnum.pdGlissDown, false)).Select(lRanges => Assert.Single(lRanges)).ToList();
            Assert.All(lDown, lRange => Assert.InRange(lRange.EndPosition, 0.0625f, lRange.StartPosition));
            Assert.True(lDown.Select(lRange => lRange.EndPosition).Distinct().Count() > 1);

            // Only 50 sweeps are drawn. Each must hold 2 to 15 chained ranges.
            List<List<RangeStructFloat>> lSweeps = Draws(() => Randomizer.FillPitchRangeList(GenericDynamicChangeEnum.pdSweepSmooth, false), 50);
            Assert.All(lSweeps, lSweep => Assert.InRange(lSweep.Count, 2, 15));
            Assert.All(lSweeps, lSweep => AssertChained(lSweep));
            // A sweep that starts upward stays below 4, where each step turns the direction round.
            List<List<RangeStructFloat>> lUpFirst = lSweeps.Where(lSweep => lSweep[0].StartPosition < 1).ToList();
            // NotEmpty keeps the next check from passing vacuously when no sweep starts below 1.
            Assert.NotEmpty(lUpFirst);
            // Even-indexed steps must rise or stay level and odd-indexed steps must fall. For
            // example 0.5→2→1.2→3 passes, but two rising steps in a row fail.
            Assert.All(lUpFirst, lSweep => Assert.All(Enumerable.Range(0, lSweep.Count), li =>
                Assert.Equal(li % 2 == 0, lSweep[li].EndPosition >= lSweep[li].StartPosition)));
        }

        [Fact]
        public void Volume_RangesChainInside001To1()
        {
            // Across 100 stepped volume lists every end stays in 0.01..1, and more than two
            // distinct ends must appear. The start of each list's first range is not bounded here.
            List<List<RangeStructFloat>> lLists = Draws(() => Randomizer.FillVolumeRangeList(GenericDynamicChangeEnum.pdSweepStep), 100);

            Assert.All(lLists, lRanges => AssertChained(lRanges));
            List<float> lPositions = lLists.SelectMany(lRanges => lRanges.Select(lRange => lRange.EndPosition)).ToList();
            Assert.All(lPositions, lPosition => Assert.InRange(lPosition, 0.01f, 1f));
            Assert.True(lPositions.Distinct().Count() > 2);
        }

        [Fact]
        public void StaticEqualizerBoost_ChangesOneToThreeBandsFarEnoughApart()
        {
            // Bands still at the layout's default -10 count as unchanged. One to three bands must
            // differ, all sharing one gain in 0..40. When more than one changes, the outermost
            // changed indices must be at least half the band count apart: 8 for 16 bands, and 15
            // for 31 because of integer division.
            List<EqualizerBand[]> lDraws = Draws(() => Randomizer.StaticEqualizerBoost(Lexicon.Equalizer_16_BaseBands()), 100);
            lDraws.AddRange(Draws(() => Randomizer.StaticEqualizerBoost(Lexicon.Equalizer_31_BaseBands()), 100));
            foreach (EqualizerBand[] lBands in lDraws)
            {
                List<int> lChanged = Enumerable.Range(0, lBands.Length).Where(li => lBands[li].Gain != -10f).ToList();
                Assert.InRange(lChanged.Count, 1, 3);
                Assert.Single(lChanged.Select(li => lBands[li].Gain).Distinct(), lGain => lGain >= 0 && lGain <= 40);
                Assert.True(lChanged.Count == 1 || lChanged.Max() - lChanged.Min() >= lBands.Length / 2);
            }
            Assert.All(Draws(() => Randomizer.EqualizerBandTypeEnum), lType => Assert.True(Enum.IsDefined(typeof(EqualizerBandTypeEnum), lType)));
        }

        [Fact]
        public void BandPass_EnumsDirectionDenominatorsAndFrequencies()
        {
            Assert.All(Draws(() => Randomizer.BandPassTypeEnum), lType => Assert.True(Enum.IsDefined(typeof(BandPassTypeEnum), lType)));
            Assert.All(Draws(() => Randomizer.DynamicBandPassEnum), lType => Assert.True(Enum.IsDefined(typeof(DynamicBandPassEnum), lType)));
            // Both directions must appear among the draws, and they are compared in enum order.
            Assert.Equal(new[] { DirectionEnum.Up, DirectionEnum.Down }, Draws(() => Randomizer.Direction).Distinct().OrderBy(lDirection => lDirection).ToArray());
            // The denominator depends on the effect type: rumble gives 20..40, slow wah gives
            // 4000..8000, and the value cast from 0 gives exactly 200.
            Assert.InRange(Randomizer.BandpassFrequencyChangeDenominator(DynamicBandPassEffectType.dbtRumble), 20, 40);
            Assert.InRange(Randomizer.BandpassFrequencyChangeDenominator(DynamicBandPassEffectType.dbtSlowWahwAh), 4000, 8000);
            Assert.Equal(200, Randomizer.BandpassFrequencyChangeDenominator((DynamicBandPassEffectType)0));
            // A single call must yield two chained ranges.
            List<RangeStructFloat> lRanges = Randomizer.BandpassRangeList();
            Assert.Equal(2, lRanges.Count);
            AssertChained(lRanges);
            // The low-pass range ends at 219 and the high-pass range starts at 220, so the two
            // ranges do not overlap.
            Assert.All(Draws(() => Randomizer.LowPassFloat), lFrequency => Assert.InRange(lFrequency, 20f, 219f));
            Assert.All(Draws(() => Randomizer.HighPassFloat), lFrequency => Assert.InRange(lFrequency, 220f, 439f));
            Assert.All(Draws(() => Randomizer.BandPassFloat), lFrequency => Assert.InRange(lFrequency, 5f, 19824f));
            Assert.All(Draws(() => Randomizer.StaticBandPassIntensity), lIntensity => Assert.InRange(lIntensity, 0, 4));
            // Any value up to 5, or from 7 to 20, passes, so only 6 and values above 20 fail.
            Assert.All(Draws(() => Randomizer.BandPassIntensity), lIntensity => Assert.True(lIntensity <= 5 || lIntensity >= 7 && lIntensity <= 20));
        }

        [Fact]
        public void Draws_AreInclusive_AndShufflesKeepEveryElement()
        {
            // IntValue includes both bounds, so (0, 3) yields four values. OneOutOf(3) yields 1 to
            // 3 and never 0. All of them must appear within 300 draws.
            Assert.Equal(new[] { 0, 1, 2, 3 }, Draws(() => Randomizer.IntValue(0, 3)).Distinct().OrderBy(li => li));
            Assert.Equal(new[] { 1, 2, 3 }, Draws(() => Randomizer.OneOutOf(3)).Distinct().OrderBy(li => li));
            Assert.Equal(new[] { -1, 1 }, Draws(() => Randomizer.PlusMinus).Distinct().OrderBy(li => li));
            // A negative first argument must still give a start within 0..10. Each MixDelay value
            // must be a whole number within 0..5.
            Assert.All(Draws(() => Randomizer.BaseSampleStartPoint(-50, 10)), lStart => Assert.InRange(lStart, 0, 10));
            Assert.All(Draws(() => Randomizer.MixDelay(5)), lDelay =>
            {
                Assert.InRange(lDelay, 0, 5);
                Assert.Equal(Math.Floor(lDelay), lDelay);
            });
            // Sorting the shuffled output must give back 0..49, which shows that no element is
            // lost or repeated. The order itself is not checked.
            Assert.Equal(Enumerable.Range(0, 50), Randomizer.CreateAndShuffleIntegerList(50).OrderBy(li => li));
            List<string> lNames = Enumerable.Range(0, 50).Select(li => "n" + li).ToList();
            Randomizer.ShuffleList(lNames);
            Assert.Equal(Enumerable.Range(0, 50).Select(li => "n" + li).OrderBy(lName => lName), lNames.OrderBy(lName => lName));
        }
    }
}
