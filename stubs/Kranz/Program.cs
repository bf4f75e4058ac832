// Stands in for Kranz.exe, the outside program that Kernel.Dralelia.EurocodeMethod.Kranz.Class.KranzService
// runs in External/<n>/ of the program folder. It reads the names file input.kz (input name, output name)
// written there, then the input file a<thread>.ikz, computes the Kranz (deep slip line) equilibrium of
// the soil block between the wall and the anchorage point, and writes the 14 values that
// KranzService.ReadFile reads, one a line, into a<thread>.okz.
using System;
using System.Globalization;
using System.IO;

namespace Kranz
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string inputName;
            string outputName;
            if (File.Exists("input.kz"))
            {
                var names = File.ReadAllLines("input.kz");
                inputName = names[0].Trim();
                outputName = names[1].Trim();
            }
            else if (args.Length > 0)
            {
                inputName = args[0] + ".ikz";
                outputName = args[0] + ".okz";
            }
            else
            {
                Console.Error.WriteLine("Usage: Kranz <input name without extension>");
                return 1;
            }

            var input = KranzInput.Read(File.ReadAllText(inputName));
            var result = KranzCalculation.Compute(input);
            File.WriteAllLines(outputName, result.ToLines());
            return 0;
        }
    }
}
