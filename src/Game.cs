/*
 * Builds a fixed catalogue of supported games, each with its name, default executable name, byte
 * size and a list of named patches. The catalogue is created the first time AllGames is read. Each
 * patch is made of HexaCorrection entries that give a hex start offset, the bytes expected there
 * and the bytes to write instead.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace KeksPatch
{
    public class Game
    {
        public readonly string Name;
        public readonly long ExecutableSize;
        public readonly string DefaultExecutableName;
        /// <summary>
        /// Only code inside Game adds to this list, which happens in the AllGames initializer;
        /// callers reach it through GamePatchs.
        /// </summary>
        private List<GamePatch> gamePatchs = new List<GamePatch>();

        public ReadOnlyCollection<GamePatch> GamePatchs
        {
            // AsReadOnly wraps the live list, so callers see its current contents but cannot add
            // or remove patches.
            get { return gamePatchs.AsReadOnly(); }
        }

        public Game(string name, string defaultExecutableName, long executableSize)
        {
            this.Name = name;
            this.DefaultExecutableName = defaultExecutableName;
            ExecutableSize = executableSize;
        }

        public override string ToString()
        {
            return Name;
        }

        static List<Game> allGames;
        public static List<Game> AllGames
        {
            get
            {
                // The list is built on the first read only; every later read returns the same
                // instance.
                if(allGames == null)
                {
                    allGames = new List<Game>();

                    var pcUk98 = new Game("Premier manager 97", "Manager.exe", 2785280);

                    pcUk98.gamePatchs.Add(new GamePatch("Remove free space error when saving",
                        new HexaCorrection("0000873B", "7D", "EB")
                        ));//No HD Space Check

                    // The initial and replacement strings must be the same length: "0F82EB010000"
                    // is split into six bytes at offsets 00013F13 through 00013F18.
                    pcUk98.gamePatchs.Add(new GamePatch("Sign players from teams with few players (fix Romario bug)",
                        new HexaCorrection("00013F13", "0F82EB010000", "909090909090")
                        ));//Sign any free player (fix Romario bug)

                    pcUk98.gamePatchs.Add(new GamePatch("Scout search less restrictive",
                        new HexaCorrection("001DAC7E", "75", "EB"),
                        new HexaCorrection("001E036C", "7456", "9090")
                        ));//Scout search less restrictive

                    pcUk98.gamePatchs.Add(new GamePatch("Fix CM morale bug (position boundary)",
                        new HexaCorrection("0026D9FC", "64000000", "37000000"),
                        new HexaCorrection("0026DA04", "64000000", "91000000")
                        ));

                    allGames.Add(pcUk98);

                    var pcUkGold99 = new Game("Premier manager 98", "Manager.exe", 2519040);

                    pcUkGold99.gamePatchs.Add(new GamePatch("Remove free space error when saving",
                        new HexaCorrection("0015F93D", "7D", "EB")
                        ));//No HD Space Check

                    allGames.Add(pcUkGold99);

                    // These entries have no patches, so their GamePatchs collection is empty.
                    var pcFutbolEdOro97 = new Game("PC Futbol 5 Edicion de Oro (ESP, Manager.exe)", "Manager.exe", 2461184);

                    allGames.Add(pcFutbolEdOro97);

                    var pcFutbol6 = new Game("PC Futbol 6", "Manager.exe", 2617344);

                    allGames.Add(pcFutbol6);
                }

                return allGames;
            }
        }
    }
}
