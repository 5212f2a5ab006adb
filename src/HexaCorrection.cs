using System;
using System.Collections.Generic;
using System.Globalization;

namespace KeksPatch
{
    /// <summary>
    /// The offset and both values are hex strings. The initial and replacement values are byte
    /// sequences of even length, and the initial one must be at least as long as the replacement.
    /// </summary>
    public class HexaCorrection
    {
        public readonly string StartLocationHexa;
        public readonly string ReplacementValueHexa;
        public readonly string InitialValueHexa;

        public HexaCorrection(string startLocationHexa, string initialValueHexa, string replacementValueHexa)
        {
            StartLocationHexa = startLocationHexa;
            InitialValueHexa = initialValueHexa;
            ReplacementValueHexa = replacementValueHexa;
        }
    }

    /// <summary>
    /// A one-byte slice of a HexaCorrection. It can only be built through Create.
    /// </summary>
    public class HexaSingleCorrection
    {
        public readonly string LocationHexa;
        public readonly string ReplacementValueHexa;
        public readonly string InitialValueHexa;

        /// <summary>
        /// These are parsed on every access and throw FormatException on invalid hex.
        /// </summary>
        public long Location
        {
            get { return long.Parse(LocationHexa, NumberStyles.HexNumber); }
        }

        public byte ReplacementValue
        {
            get { return byte.Parse(ReplacementValueHexa, NumberStyles.HexNumber); }
        }

        public byte InitialValue
        {
            get { return byte.Parse(InitialValueHexa, NumberStyles.HexNumber); }
        }

        HexaSingleCorrection(string locationHexa, string initialValueHexa, string replacementValueHexa)
        {
            // A single correction covers exactly one byte, which is two hex digits.
            if(initialValueHexa.Length != 2 || replacementValueHexa.Length != 2)
            {
                throw new ArgumentException("The length of initialValueHexa and replacementValueHexa must be 2. Use HexaCorrection instead");
            }

            LocationHexa = locationHexa;
            InitialValueHexa = initialValueHexa;
            ReplacementValueHexa = replacementValueHexa;
        }

        /// <summary>
        /// Convert a HexaCorrection to a List of HexaSingleCorrection.
        /// This is required because in order to compare from the file, each byte need it s own corrections.
        /// Indeed, each byte (2 hexadecimal digits) will have their own location.
        /// They are used to check if the replacement (if needed) is apply, or if initial values are found.
        /// </summary>
        /// <param name="hexaCorrections">HexaCorrection to decompose</param>
        /// <returns></returns>
        public static List<HexaSingleCorrection> Create(IEnumerable<HexaCorrection> hexaCorrections)
        {
            List<HexaSingleCorrection> hexaSingleCorrections = new List<HexaSingleCorrection>();

            // Corrections are flattened in input order. An empty input gives an empty list.
            foreach (var hexaCorrection in hexaCorrections)
            {
                hexaSingleCorrections.AddRange(Create(hexaCorrection));
            }

            return hexaSingleCorrections;
        }


        /// <summary>
        /// Convert a HexaCorrection to a List of HexaSingleCorrection.
        /// This is required because in order to compare from the file, each byte need it s own corrections.
        /// Indeed, each byte (2 hexadecimal digits) will have their own location.
        /// They are used to check if the replacement (if needed) is apply, or if initial values are found.
        /// </summary>
        /// <param name="hexaCorrection">HexaCorrection to decompose</param>
        /// <returns></returns>
        public static List<HexaSingleCorrection> Create(HexaCorrection hexaCorrection)
        {
            // For example, ("0026D9FC", "64000000", "37000000") gives four bytes at 0026D9FC to
            // 0026D9FF, with 64 becoming 37 and the rest staying 00.
            List<HexaSingleCorrection> hexaSingleCorrections = new List<HexaSingleCorrection>();

            var currentIndex = hexaCorrection.StartLocationHexa;

            var replacementValues = hexaCorrection.ReplacementValueHexa;
            var initialValues = hexaCorrection.InitialValueHexa;

            //Hexa are decomposed by number
            for (int i = 0; i < replacementValues.Length; i += 2)
            {
                var replacementValue = replacementValues.Substring(i, 2);
                // This throws if InitialValueHexa is shorter than the replacement or either value
                // has an odd length.
                var initialValue = initialValues.Substring(i, 2);
                var homemadeHexaCorrection = new HexaSingleCorrection(currentIndex, initialValue, replacementValue);

                hexaSingleCorrections.Add(homemadeHexaCorrection);

                //Increment of 1 in the Hexa value
                currentIndex = (long.Parse(currentIndex, NumberStyles.HexNumber) + 1).ToString("X2");
            }

            return hexaSingleCorrections;
        }
    }
}
