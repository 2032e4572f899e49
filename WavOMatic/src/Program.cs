using LexiconAndStuff;
using System;
using System.Collections.Generic;

namespace WavOMatic
{
    /// <summary>
    /// Cuts the base samples out of the resampled originals with the settings of
    /// WavOMatic.exe.config, and prints the path of each.
    /// </summary>
    public class Program
    {
        public static void Main(string[] pArgs)
        {
            ConfigManager lConfigManager = new ConfigManager();
            Logger lLogger = new Logger(lConfigManager.GetValue("LogDirectory"));
            WavIOManager lWavIOManager = new WavIOManager(lLogger);

            List<string> lBaseSampleList = lWavIOManager.CreateBaseSamples(
                lConfigManager.GetValue("ResampledDirectory"),
                lConfigManager.GetValue("OutDirectory"),
                int.Parse(lConfigManager.GetValue("AmountOfBasesamplesPerOriginal")),
                (Lexicon.TreatmentTypeEnum)Enum.Parse(typeof(Lexicon.TreatmentTypeEnum), lConfigManager.GetValue("TreatmentType")));
            for (int li = 0; li < lBaseSampleList.Count; li++)
            {
                Console.WriteLine(lBaseSampleList[li]);
            }

            lLogger.Close();
        }
    }
}
