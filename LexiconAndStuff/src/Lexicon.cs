/*
 * Holds fixed equalizer presets and a set of plain parameter types for audio effects, all nested
 * inside one class. Each of the three static factory methods builds and returns a fresh array of
 * EqualizerBand objects. The frequencies are hard-coded, and all bands in a preset share one
 * bandwidth and one gain. Because each call builds new objects, callers get their own instances
 * and can change them freely. The other members are enums and structs that only carry data. They
 * hold no logic, check no values and share no state, except one public static string field that
 * any code can read or overwrite.
 */
using System;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;


namespace LexiconAndStuff
{
    /// <summary>
    /// Lexicon has no instance members, so it works only as a container. Its nested types are named
    /// as Lexicon.Name and its methods are called statically.
    /// </summary>
    public class Lexicon
    {
        /// <summary>
        /// Returns eight bands one octave apart: each Frequency doubles the one before, so 100 Hz
        /// times 2 to the seventh gives the last band at 12800 Hz. Every band has bandwidth 0.8 and
        /// gain -40, a much deeper default than the -10 used by the 16- and 31-band presets.
        /// </summary>
        public static EqualizerBand[] Equalizer_08_BaseBands()
        {
            // A new array and new band objects are built on every call. EqualizerBand is a class,
            // so a single shared array would let one caller's Gain edits show up for every other
            // caller.
            var Bands = new EqualizerBand[]
            {
                new EqualizerBand{
                    Bandwidth = 0.8f,
                    Frequency = 100.0f,
                    Gain = -40f
                },
                new EqualizerBand{
                    Bandwidth = 0.8f,
                    Frequency = 200.0f,
                    Gain = -40f
                },
                new EqualizerBand{
                    Bandwidth = 0.8f,
                    Frequency = 400.0f,
                    Gain = -40f
                },
                new EqualizerBand{
                    Bandwidth = 0.8f,
                    Frequency = 800.0f,
                    Gain = -40f
                },
                new EqualizerBand{
                    Bandwidth = 0.8f,
                    Frequency = 1600.0f,
                    Gain = -40f
                },
                new EqualizerBand{
                    Bandwidth = 0.8f,
                    Frequency = 3200.0f,
                    Gain = -40f
                },
                new EqualizerBand{
                    Bandwidth = 0.8f,
                    Frequency = 6400.0f,
                    Gain = -40f
                },
                new EqualizerBand{
                    Bandwidth = 0.8f,
                    Frequency = 12800.0f,
                    Gain = -40f
                }
             };

            return Bands;
        }


        /// <summary>
        /// Returns sixteen bands from 120 Hz to 20000 Hz, all at bandwidth 0.8 and gain -10. From
        /// 312 Hz upward the list interleaves two doubling series. One is 312, 625, 1250, 2500,
        /// 5000, 10000, 20000. The other is 468, 937, 1875, 3750, 7500, 15000, each about 1.5 times
        /// the band just before it; for example 625 times 1.5 is 937.5, stored as 937.
        /// </summary>
        public static EqualizerBand[] Equalizer_16_BaseBands()
        {
            var Bands = new EqualizerBand[]
            {
                    new EqualizerBand{
                        // Values here are float literals, while the 31-band preset uses integer
                        // literals; both convert implicitly to the float Frequency property.
                        Bandwidth = 0.8f,
                        Frequency = 120.0f,
                        Gain = -10f
                },
                new EqualizerBand{
                        Bandwidth = 0.8f,
                        Frequency =161f,
                        Gain = -10f
                },
                new EqualizerBand{
                        Bandwidth = 0.8f,
                        Frequency = 241f,
                        Gain = -10f
                },
                new EqualizerBand{
                        Bandwidth = 0.8f,
                        Frequency = 312f,
                        Gain = -10f
                },
                new EqualizerBand{
                        Bandwidth = 0.8f,
                        Frequency = 468f,
                        Gain = -10f
                },
                new EqualizerBand{
                        Bandwidth = 0.8f,
                        Frequency = 625f,
                        Gain = -10f
                },
                new EqualizerBand{
                        Bandwidth = 0.8f,
                        Frequency = 937f,
                        Gain = -10f
                },
                new EqualizerBand{
                        Bandwidth = 0.8f,
                        Frequency = 1250f,
                        Gain = -10f
                },
                new EqualizerBand{
                        Bandwidth = 0.8f,
                        Frequency = 1875f,
                        Gain = -10f
                },
                new EqualizerBand{
                        Bandwidth = 0.8f,
                        Frequency = 2500f,
                        Gain = -10f
                },
                new EqualizerBand{
                        Bandwidth = 0.8f,
                        Frequency = 3750f,
                        Gain = -10f
                },
                new EqualizerBand{
                        Bandwidth = 0.8f,
                        Frequency = 5000f,
                        Gain = -10f
                },
                new EqualizerBand{
                        Bandwidth = 0.8f,
                        Frequency = 7500f,
                        Gain = -10f
                },
                new EqualizerBand{
                        Bandwidth = 0.8f,
                        Frequency = 10000f,
                        Gain = -10f
                },
                new EqualizerBand{
                        Bandwidth = 0.8f,
                        Frequency = 15000f,
                        Gain = -10f
                },
                new EqualizerBand{
                        Bandwidth = 0.8f,
                        Frequency = 20000f,
                        Gain = -10f
                }

             };

            return Bands;
        }


        /// <summary>
        /// Thirty-one bands roughly one third of an octave apart, from 25 Hz to 25000 Hz, all with
        /// gain -10 and bandwidth 0.8.
        /// </summary>
        public static EqualizerBand[] Equalizer_31_BaseBands()
        {
            // The integer frequency literals become float on assignment. Frequency doubles every
            // third band, for example 25, 50, 100, 200, so the list spans about ten octaves up to
            // 25000.
            var Bands = new EqualizerBand[]
            {
                    new EqualizerBand{
                            Bandwidth = 0.8f,
                            Frequency =25,
                            Gain = -10f
                    },
                    new EqualizerBand{
                            Bandwidth = 0.8f,
                            Frequency =31,
                            Gain = -10f
                    },
                new EqualizerBand{
                            Bandwidth = 0.8f,
                            Frequency =40,
                            Gain = -10f
                    },
                    new EqualizerBand{
                            Bandwidth = 0.8f,
                            Frequency =50,
                            Gain = -10f
                    },
                    new EqualizerBand{
                            Bandwidth = 0.8f,
                            Frequency =63,
                            Gain = -10f
                    },
                    new EqualizerBand{
                            Bandwidth = 0.8f,
                            Frequency =80,
                            Gain = -10f
                    },
                    new EqualizerBand{
                            Bandwidth = 0.8f,
                            Frequency =100,
                            Gain = -10f
                    },
                    new EqualizerBand{
                            Bandwidth = 0.8f,
                            Frequency =125,
                            Gain = -10f
                    },
                    new EqualizerBand{
                            Bandwidth = 0.8f,
                            Frequency =160,
                            Gain = -10f
                    },
                    new EqualizerBand{
                            Bandwidth = 0.8f,
                            Frequency =200,
                            Gain = -10f
                    },
                    new EqualizerBand{
                            Bandwidth = 0.8f,
                            Frequency =250,
                            Gain = -10f
                    },
                    new EqualizerBand{
                            Bandwidth = 0.8f,
                            Frequency =315,
                            Gain = -10f
                    },
                    new EqualizerBand{
                            Bandwidth = 0.8f,
                            Frequency =400,
                            Gain = -10f
                    },
                    new EqualizerBand{
                            Bandwidth = 0.8f,
                            Frequency =500,
                            Gain = -10f
                    },
                    new EqualizerBand{
                            Bandwidth = 0.8f,
                            Frequency =630,
                            Gain = -10f
                    },
                    new EqualizerBand{
                            Bandwidth = 0.8f,
                            Frequency =800,
                            Gain = -10f
                    },
                    new EqualizerBand{
                            Bandwidth = 0.8f,
                            Frequency =1000,
                            Gain = -10f
                    },
                    new EqualizerBand{
                            Bandwidth = 0.8f,
                            Frequency =1250,
                            Gain = -10f
                    },
                    new EqualizerBand{
                            Bandwidth = 0.8f,
                            Frequency =1600,
                            Gain = -10f
                    },
                    new EqualizerBand{
                            Bandwidth = 0.8f,
                            Frequency =2000,
                            Gain = -10f
                    },
                    new EqualizerBand{
                            Bandwidth = 0.8f,
                            Frequency =2500,
                            Gain = -10f
                    },
                    new EqualizerBand{
                            Bandwidth = 0.8f,
                            Frequency =3150,
                            Gain = -10f
                    },
                    new EqualizerBand{
                            Bandwidth = 0.8f,
                            Frequency =4000,
                            Gain = -10f
                    },
                    new EqualizerBand{
                            Bandwidth = 0.8f,
                            Frequency =5000,
                            Gain = -10f
                    },
                    new EqualizerBand{
                            Bandwidth = 0.8f,
                            Frequency =6300,
                            Gain = -10f
                    },
                    new EqualizerBand{
                            Bandwidth = 0.8f,
                            Frequency =8000,
                            Gain = -10f
                    },
                    new EqualizerBand{
                            Bandwidth = 0.8f,
                            Frequency =10000,
                            Gain = -10f
                    },
                    new EqualizerBand{
                            Bandwidth = 0.8f,
                            Frequency =12500,
                            Gain = -10f
                    },
                    new EqualizerBand{
                            Bandwidth = 0.8f,
                            Frequency =16000,
                            Gain = -10f
                    },
                    new EqualizerBand{
                            Bandwidth = 0.8f,
                            Frequency =20000,
                            Gain = -10f
                    },
                    new EqualizerBand{
                            Bandwidth = 0.8f,
                            Frequency =25000,
                            Gain = -10f
                    }

             };

            return Bands;
        }



        /// <summary>
        /// Neither member has an explicit value, so btStatic is 0 and is what a default or
        /// unassigned field of this type holds.
        /// </summary>
        public enum BandPassTypeEnum
        {
            btStatic,
            btDynamic
        }

        /// <summary>
        /// Chorus is a value type, so assigning or passing it copies all six fields, and changing a
        /// copy leaves the original as it was. A default instance has waveForm Triangle (value 0)
        /// and every float at 0.
        /// </summary>
        public struct Chorus
        {
            public ChorusWaveForm waveForm;
            public float Feedback;
            public float DryWet;
            public float Depth;
            public float Delay;
            public float Frequency;
        }



        /// <summary>
        /// Members start at 1, so a default ChorusTypeEnum is 0, which matches no named member; a
        /// switch over the three names will not catch it.
        /// </summary>
        public enum ChorusTypeEnum
        {
            Heavy = 1,
            Medium = 2,
            Light = 3
        }

        /// <summary>
        /// Triangle is 0 and Sin is 1. FlangerWaveForm has the same members, but the two are
        /// distinct types and need a cast to convert between them.
        /// </summary>
        public enum ChorusWaveForm
        {
            Triangle,
            Sin
        }
        /// <summary>
        /// The fields are unconstrained floats and no range is checked here; a default instance has
        /// every field at 0.
        /// </summary>
        public struct Compressor
        {
            public float Gain;
            public float Attack;
            public float Release;
            public float Ration;
            public float PreDelay;
        }

        /// <summary>
        /// Numbered from 1, so the default value 0 is neither Up nor Down.
        /// </summary>
        public enum DirectionEnum
        {
            Up = 1,
            Down = 2
        }

        public struct Distortion
        {
            public float Gain;
            public float Edge;
            public float PostEqCenterFrequency;
            public float PostEqBandWidth;
            public float PreLowPassCutoff;
        }
                 
    /// <summary>
    /// Although it is indented at the outer level, it sits inside Lexicon's braces, so it is named
    /// Lexicon.DynamicBandPassEffectType. Values run from 1 to 5, leaving 0 as an unnamed default.
    /// </summary>
    public enum DynamicBandPassEffectType
    {
        dbpetRegularDynamic = 1,
        dbtWahwAh = 2,
        dbtSlowWahwAh = 3,
        dbtHelicopter = 4,
        dbtRumble = 5
        
    }


        /// <summary>
        /// Implicit values 0, 1 and 2, with dpHighLow as the default.
        /// </summary>
        public enum DynamicBandPassEnum
        {
            dpHighLow,
            dpLowHigh,
            dpInterchange

        }



        /// <summary>
        /// A default instance has EchoNum set to echoMono, since that member is 0. Both delays
        /// start at 0.
        /// </summary>
        public struct Echo
        {
            public EchoEnum EchoNum;
            public float Feedback;
            public float DryWet;
            public float DelayRight;
            public float DelayLeft;
        }

        public enum EchoEnum
        {
            echoMono,
            echoPan
        }





        /// <summary>
        /// Numbered 1 to 3, so 0 is an unnamed default. Nothing in this class links these values to
        /// the three preset factory methods; choosing a preset from the value is left to the
        /// caller.
        /// </summary>
        public enum EqualizerBandTypeEnum
        {
            eq8bands=1,
            eq16bands=2,
            eq31bands=3
        }

        /// <summary>
        /// EqualizerBand is the only reference type among the data holders here. A band returned
        /// from a factory can be changed in place through its settable properties, and every holder
        /// of that reference sees the change. No property checks the value it is given.
        /// </summary>
        public class EqualizerBand
        {
            public float Frequency {get;set;}
            public float Gain { get; set; }
            public float Bandwidth { get; set; }
     
        }


        /// <summary>
        /// Values 1 to 3; a default instance is 0 and names none of them.
        /// </summary>
        public enum EqualizerPassEnum
        {
            HighPass =1,
            LowPass =2,
            BandPass = 3
        }
        



        /// <summary>
        /// Unlike the other structs, Flanger carries a string, FileExtension, which is null in a
        /// default instance. A default Phase is Neg180, because that member is explicitly 0.
        /// </summary>
        public struct Flanger
        {
            public FlangerWaveForm WaveForm;
            public float Feedback;
            public float DryWet;
            public float Depth;
            public float Frequency;
            public float Delay;
            public FlangerPhase Phase;
            public string FileExtension;
        }

        /// <summary>
        /// The values 0 to 4 follow the names in 90-degree steps, so value times 90 minus 180 gives
        /// the named angle; for example Pos90 is 3, and 3 × 90 − 180 = 90.
        /// </summary>
        public enum FlangerPhase
        {
            Neg180 = 0,
            Neg90 = 1,
            Zero = 2,
            Pos90 = 3,
            Pos180 = 4
        }

        public enum FlangerWaveForm
        {
            Triangle,
            Sin
        }



        /// <summary>
        /// RateHz is unsigned and cannot hold a negative number; assigning a negative constant to
        /// it does not compile without a cast.
        /// </summary>
        public struct Gargle
        {
            public uint RateHz;
        }

        /// <summary>
        /// pdNoChange is set to 0 explicitly and the rest count up from it, so pdGlissUp is 1 and
        /// pdSweepStep is 6.
        /// </summary>
        public enum GenericDynamicChangeEnum
        {
            pdNoChange = 0,
            pdGlissUp,
            pdGlissDown,
            pdStepUp,
            pdStepDown,
            pdSweepSmooth,
            pdSweepStep
        }



        /// <summary>
        /// Room, RoomHf, Reflections, Reverb and Quality are whole numbers, and the other fields
        /// are floats. A default instance has every field at 0.
        /// </summary>
        public struct I3DL2Reverb
        {
            public int Room;
            public int RoomHf;
            public float RoomRollOffFactor;
            public float DecayTime;
            public float DecayHfRatio;
            public int Reflections;
            public float ReflectionsDelay;
            public int Reverb;
            public float ReverbDelay;
            public float Diffusion;
            public float Density;
            public float HfReference;
            public int Quality;
        }

        /// <summary>
        /// The field is public, static and not readonly, so any code can replace the value, and
        /// every other reader in the process sees the change.
        /// </summary>
        public static string PannedFileNamePlaceHolder = "@@PANNED@@";



        /// <summary>
        /// Values 1 to 8; the default 0 names no member.
        /// </summary>
        public enum PanEnum
        {
            panStatic = 1,
            panDynamic = 2,
            panDynamicSweep = 3,
            panDynamicSWeepStep = 4,
            panPanLeft = 5,
            panPanRight = 6,
            panPanRightAndLeft = 7,
            panSweep = 8
        }
        
       

        /// <summary>
        /// Nothing keeps StartPosition at or below EndPosition. A default instance has both
        /// positions at 0.
        /// </summary>
        public struct RangeStructFloat
        {
            public float StartPosition;
            public float EndPosition;
        }

        /// <summary>
        /// The integer counterpart of RangeStructFloat, with no ordering check between the two
        /// positions either.
        /// </summary>
        public struct RangeStructInt32
        {
            public int StartPosition;
            public int EndPosition;
        }

        /// <summary>
        /// InGain is an Int32 and holds whole numbers only, while the other three fields are
        /// floats.
        /// </summary>
        public struct Reverb
        {
            public Int32 InGain;
            public float ReverbTime;
            public float ReverbMix;
            public float HighFreqRtRatio;
        }

        /// <summary>
        /// ptSmooth is 0 and is therefore the default.
        /// </summary>
        public enum SmoothStepEnum
        {
            ptSmooth,
            ptStep
        }

        /// <summary>
        /// Values run from 0 to 6: the three psLow members are 1 to 3 and the three psHigh members
        /// are 4 to 6, so any value above 3 is one of the High members.
        /// </summary>
        public enum StaticPitchChangeEnum
        {
            psNoChange = 0,
            psLow_Current_1_Octave,
            psLow_1_2_Octave,
            psLow_2_3_Octave,
            psHigh_Current_1_Octave,
            psHigh_1_2_Octave,
            psHigh_2_3_Octave
        }

        /// <summary>
        /// Numbered 1 to 4, leaving 0 as an unnamed default.
        /// </summary>
        public enum TreatmentTypeEnum
        {
            ttTotalRandom = 1,
            ttEqualExact = 2,
            ttEqualRelativeWithPositions = 3,
            ttEqualRelativeWithoutPositions = 4
        }
    }
}
