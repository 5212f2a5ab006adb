using System.Collections.Generic;

namespace KeksPatch
{
    /// <summary>
    /// A named patch of a game's executable: one or more corrections, kept one byte each so that
    /// a file can be checked for the replacement or the initial values.
    /// </summary>
    public class GamePatch
    {
        public readonly string Name;
        public readonly List<HexaSingleCorrection> HexaSingleCorrections;

        public GamePatch(string name, params HexaCorrection[] hexaCorrections)
        {
            Name = name;
            HexaSingleCorrections = HexaSingleCorrection.Create(hexaCorrections);
        }

        public void ApplyPatch(byte[] program)
        {
            foreach (var correction in HexaSingleCorrections)
            {
                program[correction.Location] = correction.ReplacementValue;
            }
        }

        public void UndoPatch(byte[] program)
        {
            foreach (var correction in HexaSingleCorrections)
            {
                program[correction.Location] = correction.InitialValue;
            }
        }

        public bool IsPatchApplied(byte[] program)
        {
            foreach (var correction in HexaSingleCorrections)
            {
                if (program[correction.Location] != correction.ReplacementValue)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
